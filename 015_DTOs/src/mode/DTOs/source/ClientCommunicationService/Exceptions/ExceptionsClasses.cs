/*
 * Exceptions thrown by SendRequest. UnAuthorization covers 401. FailedRequest covers 404, an empty
 * body, or an error body that parses only as ResponseResult<object>. FailedValidationRequest
 * covers an error body that parses with dictionary data, which is tried first. Each exception
 * keeps the status code and the parsed body, or null when no body was parsed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ClientCommunicationService.DTOs;

namespace ClientCommunicationService.Exceptions
{
    /// <summary>
    /// Derives from FailedRequest, so a catch for FailedRequest also takes it; StatusAuth catches
    /// it to return false.
    /// </summary>
    public class UnAuthorization : FailedRequest
    {
        public UnAuthorization(string message, HttpStatusCode statusCode, ResponseResult<object> response)
            : base(message, statusCode, response)
        {
        }
    }

    public class FailedRequest : Exception
    {
        /// <summary>
        /// HttpStatusCode
        /// </summary>
        public HttpStatusCode StatusCode;

        /// <summary>
        /// error response ResponseResult<object>
        /// </summary>
        public ResponseResult<object> ResponseData;

        public FailedRequest(string message, HttpStatusCode statusCode, ResponseResult<object> response)
            : base(message)
        {
            StatusCode = statusCode;
            ResponseData = response;
        }
    }

    /// <summary>
    /// Not derived from FailedRequest, so callers must catch it separately.
    /// </summary>
    public class FailedValidationRequest : Exception
    {
        /// <summary>
        /// HttpStatusCode
        /// </summary>
        public HttpStatusCode StatusCode;

        /// <summary>
        /// error response ResponseResult<Dictionary<string, List<string>>>
        /// </summary>
        public ResponseResult<Dictionary<string, List<string>>> ResponseData;

        public FailedValidationRequest(string message, HttpStatusCode statusCode, ResponseResult<Dictionary<string, List<string>>> response)
            : base(message)
        {
            StatusCode = statusCode;
            ResponseData = response;
        }
    }
}
