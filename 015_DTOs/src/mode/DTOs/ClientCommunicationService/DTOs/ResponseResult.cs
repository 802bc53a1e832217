using System;

namespace ClientCommunicationService.DTOs
{
    /// <summary>
    /// Envelope of every reply. SendRequest treats the reply as a failure when is_success is false,
    /// whatever the HTTP status is. status_code is read from the body. On the empty-response path
    /// only message and status_code are filled.
    /// </summary>
    public class ResponseResult<T> where T : class
    {
        /// <summary>
        /// Exception stack trace result
        /// </summary>
        public string exception { get; set; }

        /// <summary>
        /// The data unique identifier when exception rises
        /// </summary>
        public string error_id { get; set; }

        /// <summary>
        /// The data result
        /// If status code is 200 isSucces equals true
        /// </summary>
        public T data { get; set; }

        /// <summary>
        /// Indicates if current response is success
        /// true if status code is 200
        /// false if status code not 200
        /// </summary>
        public bool is_success { get; set; }

        /// <summary>
        /// Returned response date
        /// </summary>
        public DateTime date { get; set; }

        /// <summary>
        /// Status code of current response
        /// </summary>
        public int status_code { get; set; }

        /// <summary>
        /// Message for success or failure response. 
        /// Failure message explains further details.
        /// </summary>
        public string message { get; set; }
    }
}
