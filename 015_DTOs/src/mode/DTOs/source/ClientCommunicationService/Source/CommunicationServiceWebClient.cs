using System;
using System.Collections.Generic;
using System.Net.Http;
using ClientCommunicationService.DTOs;
using ClientCommunicationService.DTOs.Response;
using ClientCommunicationService.DTOs.Requests;
using ClientCommunicationService.DTOs.Requests.Marketplace;
using ClientCommunicationService.DTOs.Requests.LiqPay;
using ClientCommunicationService.Exceptions;
using Enums = ClientCommunicationService.Enums;
using HttpMethod = System.Net.Http.HttpMethod;
using ClientCommunicationServiceFramework.DTOs;

namespace ClientCommunicationService.Source
{
    /// <summary>
    /// Web Client for Client Communication Service API
    /// </summary>
    public class CommunicationServiceWebClient
    {
        /// <summary>
        /// Options for CommunicationServiceWebClient
        /// </summary>
        private readonly CCSOptions _options;

        /// <summary>
        /// Header Value for JWT token of CommunicationServiceWebClient
        /// </summary>
        private string _authHeaderValue => string.Format("bearer {0}", JWT_token);

        /// <summary>
        /// Header Name for JWT token of CommunicationServiceWebClient
        /// </summary>
        private string _authHeaderName => "Authorization";

        /// <summary>
        /// HttpClient of CommunicationServiceWebClient
        /// </summary>
        private readonly HttpClient _client = new HttpClient();

        /// <summary>
        /// JWT_token for auth requests of CommunicationServiceWebClient
        /// </summary>
        public string JWT_token { get; set; } = string.Empty;

        /// <summary>
        /// options must not be null; CCS substitutes defaults, direct callers must not pass null.
        /// The instance is held by reference, so later changes to ServiceUri or VersionAPI apply to
        /// the next requests.
        /// </summary>
        public CommunicationServiceWebClient(CCSOptions options)
        {
            _options = options;

            if (_options.HttpClientHandler == null)
            {
                _client = new HttpClient();
            }
            else
            {
                // When DisposeHandler is true, disposing this HttpClient also disposes the
                // supplied handler. When it is false, the handler stays usable for other clients.
                _client = new HttpClient(_options.HttpClientHandler,
                    _options.DisposeHandler);
            }

        }

        /// <summary>
        /// Method PATCH for /v1.0/marketplace, update the marketplace
        /// </summary>
        /// <param name="request">UpdateMarketplaceData_request required fields: 
        /// data_base64</param>
        /// <returns>ResponseResult<object></returns>
        public ResponseResult<object> MarketplaceUpdate(UpdateMarketplaceData_request request)
        {
            // The catch rethrows unchanged. FailedRequest, UnAuthorization and
            // FailedValidationRequest reach the caller as thrown by SendRequest.
            try
            {
                return SendRequest<object, UpdateMarketplaceData_request>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplaceUpdate, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method GET for /v1.0/marketplace/PTCS/stats, last updates of PTCS in marketplace list
        /// </summary>
        /// <returns>Dictionary<string, DateTime></returns>
        public ResponseResult<Dictionary<string, DateTime>> MarketplacePTCSStats()
        {
            try
            {
                return SendRequest<Dictionary<string, DateTime>>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplacePTCSStats, _options)
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /v1.0/marketplace/device/confirm, confirm the QR code device marketplace device, for add to company
        /// </summary>
        /// <param name="request">MarketplaceDeviceConfirmRequest
        /// required fields: device_id</param>
        /// <returns></returns>
        public ResponseResult<object> MarketplaceDeviceConfirm(MarketplaceDeviceConfirmRequest request)
        {
            try
            {
                return SendRequest<object, MarketplaceDeviceConfirmRequest>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplaceDeviceConfirm, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /v1.0/marketplace/device, register the marketplace device (for it - you need the CA *.PFX certificate)
        /// </summary>
        /// <param name="request">MarketplaceDeviceRegisterRequest
        /// required fields: edrpou, name, certificate</param>
        /// <returns></returns>
        public ResponseResult<MarketplaceDevice> MarketplaceDeviceRegister(MarketplaceDeviceRegisterRequest request)
        {
            try
            {
                return SendRequest<MarketplaceDevice, MarketplaceDeviceRegisterRequest>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplaceDeviceRegister, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method DELETE for /v1.0/marketplace/device, delete the marketplace device (for delete you need a device certificate registration of CA *.PFX)
        /// </summary>
        /// <param name="request">MarketplaceDeviceDeleteRequest
        /// required fields: device_id</param>
        /// <returns></returns>
        public ResponseResult<MarketplaceDevice> MarketplaceDeviceDelete(MarketplaceDeviceDeleteRequest request)
        {
            try
            {
                return SendRequest<MarketplaceDevice, MarketplaceDeviceDeleteRequest>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplaceDeviceDelete, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method GET for /v1.0/marketplace/device, list marketplace devices (for list you need a device certificate registration of CA *.PFX)
        /// </summary>
        /// <returns>ResponseResult<List<MarketplaceDevice>></returns>
        public ResponseResult<List<MarketplaceDevice>> MarketplaceDeviceList()
        {
            try
            {
                return SendRequest<List<MarketplaceDevice>>(
                    EndpointDetails.Get(Enums.Endpoints.MarketplaceDeviceList, _options)
                );
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Method GET for /status, get the status of server
        /// </summary>
        /// <returns>ResponseResult<string></returns>
        public ResponseResult<string> Status()
        {
            try
            {
                return SendRequest<string>(
                    EndpointDetails.Get(Enums.Endpoints.Status, _options)
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method GET for status/auth, get the status of authorization in server (for this - you need the CA *.PFX certificate)
        /// </summary>
        /// <returns> bool (true - ok, false - fail) </returns>
        public bool StatusAuth()
        {
            try
            {
                // The body is not parsed here, so is_success stays false. Only status_code tells
                // the outcome.
                var result = SendRequest<string>(
                    EndpointDetails.Get(Enums.Endpoints.StatusAuth, _options),
                    waitingEmptyResponse: true
                );

                // Only 2xx counts as authorized. Example: 204 gives true, 403 gives false.
                if (result.status_code < 200 || result.status_code >= 300)
                {
                    return false;
                }
                return true;
            }
            catch (UnAuthorization)
            {
                // A 401 is reported as false. Other exceptions, including FailedRequest for 404,
                // still propagate.
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /payment_status/liqpay, check LiqPay status of operation
        /// </summary>
        /// <param name="request">PaymentStatus_request
        /// required fields: order_id</param>
        /// <returns>ResponseResult<PaymentStatusResponse></returns>
        public ResponseResult<PaymentStatusResponse> PaymentStatusLiqpay(PaymentStatus_request request)
        {
            try
            {
                return SendRequest<PaymentStatusResponse, PaymentStatus_request>(
                    EndpointDetails.Get(Enums.Endpoints.PaymentStatusLiqpay, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /payment_status/liqpay/callbacks, return last LiqPay callback
        /// </summary>
        /// <param name="request">PaymentStatus_request
        /// required fields: order_id</param>
        /// <returns>ResponseResult<PaymentStatusResponse></returns>
        public ResponseResult<PaymentStatusResponse> PaymentStatusLiqpayCallback(PaymentStatus_request request)
        {
            try
            {
                return SendRequest<PaymentStatusResponse, PaymentStatus_request>(
                    EndpointDetails.Get(Enums.Endpoints.PaymentStatusLiqpayCallbacks, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /payment_status/liqpay/callbacks/list, return LiqPay callback list of order
        /// </summary>
        /// <param name="request">PaymentStatus_request
        /// required fields: order_id</param>
        /// <returns>ResponseResult<List<PaymentStatusResponse>></returns>
        public ResponseResult<List<PaymentStatusResponse>> PaymentStatusLiqpayCallbacksList(PaymentStatus_request request)
        {
            try
            {
                return SendRequest<List<PaymentStatusResponse>, PaymentStatus_request>(
                    EndpointDetails.Get(Enums.Endpoints.PaymentStatusLiqpayCallbacksList, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for auth/jwt, get JWT token (for this - in dev/prod you need the CA *.PFX certificate)
        /// </summary>
        /// <param name="request">AuthGetJWT_request
        /// required fields: signature_base64</param>
        /// <returns> ResponseResult<string> </returns>
        public ResponseResult<string> AuthGetJWT(AuthGetJWT_request request)
        {
            try
            {
                var result = SendRequest<string, AuthGetJWT_request>(
                    EndpointDetails.Get(Enums.Endpoints.AuthGetJWT, _options),
                    request
                );

                // status_code comes from the JSON body. The token is stored only when that is 200
                // and auto-complete is on. Otherwise the caller must set JWT_token.
                if (result.status_code == 200 && _options.AutoJWTComplete)
                {
                    // Every later request sends this value in the Authorization header.
                    JWT_token = result.data;
                }

                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for auth/secure_token, get secure token for signature
        /// </summary>
        /// <param name="request">GetSecureToken_request
        /// required fields: edrpou, drfo</param>
        /// <returns>string - PTC with which to sign </returns>
        public ResponseResult<string> AuthGetSecureToken(GetSecureToken_request request)
        {
            try
            {
                return SendRequest<string, GetSecureToken_request>(
                    EndpointDetails.Get(Enums.Endpoints.AuthGetSecureToken, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method GET for auth/server_certificate, obtaining a public key for encrypting requests
        /// </summary>
        /// <returns>string - public key base64</returns>
        public ResponseResult<string> AuthGetServerCertificate()
        {
            try
            {
                return SendRequest<string>(
                    EndpointDetails.Get(Enums.Endpoints.AuthGetServerCertificate, _options)
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /v1.0/payment/liqpay/qr, Create payment request in LiqPay 
        /// </summary>
        /// <param name="request">SendQRPaymentLiqPay_request
        /// required fields: order_id, amount, description</param>
        /// <returns>ResponseResult<PaymentResponse></returns>
        public ResponseResult<PaymentResponse> LiqpayPaymentQr(SendQRPaymentLiqPay_request request)
        {
            try
            {
                return SendRequest<PaymentResponse, SendQRPaymentLiqPay_request>(
                    EndpointDetails.Get(Enums.Endpoints.LiqpayPaymentQr, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /v1.0/payment/liqpay/refund, refunds any LiqPay payment
        /// </summary>
        /// <param name="request">RefundPaymentLiqPay_request
        /// required fields: order_id, amount</param>
        /// <returns>ResponseResult<PaymentResponse></returns>
        public ResponseResult<PaymentResponse> LiqpayPaymentRefund(RefundPaymentLiqPay_request request)
        {
            try
            {
                return SendRequest<PaymentResponse, RefundPaymentLiqPay_request>(
                    EndpointDetails.Get(Enums.Endpoints.LiqpayPaymentRefund, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method POST for /v1.0/payment/liqpay/invoice, creates an invoice in LiqPay 
        /// </summary>
        /// <param name="request">InvoicePaymentLiqPay_request
        /// required fields: order_id, amount, description</param>
        /// <returns>ResponseResult<PaymentResponse></returns>
        public ResponseResult<PaymentResponse> LiqpayPaymentInvoice(InvoicePaymentLiqPay_request request)
        {
            try
            {
                return SendRequest<PaymentResponse, InvoicePaymentLiqPay_request>(
                    EndpointDetails.Get(Enums.Endpoints.LiqpayPaymentInvoice, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method DELETE for /v1.0/payment/liqpay/invoice, delete an invoice in LiqPay 
        /// </summary>
        /// <param name="request">InvoiceCancelPaymentLiqPay_request
        /// required fields: order_id</param>
        /// <returns>ResponseResult<PaymentResponse></returns>
        public ResponseResult<PaymentResponse> LiqpayPaymentInvoiceCancel(InvoiceCancelPaymentLiqPay_request request)
        {
            try
            {
                return SendRequest<PaymentResponse, InvoiceCancelPaymentLiqPay_request>(
                    EndpointDetails.Get(Enums.Endpoints.LiqpayPaymentInvoiceCancel, _options),
                    request
                );
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// The endpoint details obj
        /// </summary>
        public class EndpointDetails
        {
            /// <summary>
            /// Some marketplace cases store MarketplaceUpdate here, so this field doesn't always
            /// match the requested endpoint.
            /// </summary>
            public readonly Enums.Endpoints Endpoints;
            public readonly Uri Uri;
            public readonly HttpMethod HttpMethod;

            public EndpointDetails(Enums.Endpoints endpoints, Uri uri, HttpMethod httpMethod)
            {
                Endpoints = endpoints;
                Uri = uri;
                // A null method falls back to GET.
                HttpMethod = httpMethod ?? HttpMethod.Get;
            }

            /// <summary>
            /// Get the endpoint details by endpoint name and options
            /// </summary>
            /// <param name="endpoint">The Endpoints Name</param>
            /// <param name="options">CCSOptions</param>
            /// <param name="p">Other params of endpoint</param>
            /// <returns></returns>
            public static EndpointDetails Get(Enums.Endpoints endpoint, CCSOptions options, params string[] p)
            {
                // Read on each call, so the URI reflects the current options. ServiceUri is joined
                // with "/" as is, so a trailing slash in it gives "//" in the path. A malformed
                // result throws UriFormatException from new Uri.
                var ServiceUri = options.ServiceUri;
                var VersionAPI = options.VersionAPI;

                switch (endpoint)
                {
                    default:
                        return new EndpointDetails(
                            Enums.Endpoints.Default,
                            new Uri(string.Format("{0}/{1}/",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Get
                        );

                    // Status and StatusAuth omit the version segment, for example
                    // ".../status/auth".
                    case Enums.Endpoints.Status:
                        return new EndpointDetails(
                            Enums.Endpoints.Status,
                            new Uri(string.Format("{0}/status",
                                ServiceUri
                            )),
                            HttpMethod.Get
                        );

                    case Enums.Endpoints.StatusAuth:
                        return new EndpointDetails(
                            Enums.Endpoints.StatusAuth,
                            new Uri(string.Format("{0}/status/auth",
                                ServiceUri
                            )),
                            HttpMethod.Get
                        );

                    case Enums.Endpoints.AuthGetSecureToken:
                        return new EndpointDetails(
                            Enums.Endpoints.AuthGetSecureToken,
                            new Uri(string.Format("{0}/{1}/auth/secure_token",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.AuthGetJWT:
                        return new EndpointDetails(
                            Enums.Endpoints.AuthGetJWT,
                            new Uri(string.Format("{0}/{1}/auth/jwt",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.AuthGetServerCertificate:
                        return new EndpointDetails(
                            Enums.Endpoints.AuthGetServerCertificate,
                            new Uri(string.Format("{0}/{1}/auth/server_certificate",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Get
                        );

                    case Enums.Endpoints.PaymentStatusLiqpay:
                        return new EndpointDetails(
                            Enums.Endpoints.PaymentStatusLiqpay,
                            new Uri(string.Format("{0}/{1}/payment_status/liqpay/",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.PaymentStatusLiqpayCallbacks:
                        return new EndpointDetails(
                            Enums.Endpoints.PaymentStatusLiqpayCallbacks,
                            new Uri(string.Format("{0}/{1}/payment_status/liqpay/callbacks",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.PaymentStatusLiqpayCallbacksList:
                        return new EndpointDetails(
                            Enums.Endpoints.PaymentStatusLiqpayCallbacksList,
                            new Uri(string.Format("{0}/{1}/payment_status/liqpay/callbacks/list",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    // PATCH is built from its method name string.
                    case Enums.Endpoints.MarketplaceUpdate:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace",
                                ServiceUri,
                                VersionAPI
                            )),
                            new HttpMethod("PATCH")
                        );

                    case Enums.Endpoints.MarketplacePTCSStats:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace/PTCS/stats",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Get
                        );

                    case Enums.Endpoints.MarketplaceDeviceConfirm:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace/device/confirm",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    // Register, delete and list share one URI. Only the HTTP method tells them
                    // apart.
                    case Enums.Endpoints.MarketplaceDeviceRegister:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace/device",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.MarketplaceDeviceDelete:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace/device",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Delete
                        );

                    case Enums.Endpoints.MarketplaceDeviceList:
                        return new EndpointDetails(
                            Enums.Endpoints.MarketplaceUpdate,
                            new Uri(string.Format("{0}/{1}/marketplace/device",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Get
                        );

                    case Enums.Endpoints.LiqpayPaymentQr:
                        return new EndpointDetails(
                            Enums.Endpoints.LiqpayPaymentQr,
                            new Uri(string.Format("{0}/{1}/payment/liqpay/qr",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.LiqpayPaymentRefund:
                        return new EndpointDetails(
                            Enums.Endpoints.LiqpayPaymentRefund,
                            new Uri(string.Format("{0}/{1}/payment/liqpay/refund",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    // Invoice creation and cancel share this URI and differ only by POST versus
                    // DELETE.
                    case Enums.Endpoints.LiqpayPaymentInvoice:
                        return new EndpointDetails(
                            Enums.Endpoints.LiqpayPaymentInvoice,
                            new Uri(string.Format("{0}/{1}/payment/liqpay/invoice",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Post
                        );

                    case Enums.Endpoints.LiqpayPaymentInvoiceCancel:
                        return new EndpointDetails(
                            Enums.Endpoints.LiqpayPaymentInvoiceCancel,
                            new Uri(string.Format("{0}/{1}/payment/liqpay/invoice",
                                ServiceUri,
                                VersionAPI
                            )),
                            HttpMethod.Delete
                        );
                }
            }
        }


        /// <summary>
        /// Send request to server with class body model
        /// </summary>
        /// <typeparam name="T">Type of data received (see ResponseResult)</typeparam>
        /// <typeparam name="M">Model of body data</typeparam>
        /// <param name="endpointDetails">An object containing information about the endpoint</param>
        /// <param name="bodyModel">Body model</param>
        /// <param name="waitingEmptyResponse">Waiting for an empty response from the server or not?</param>
        /// <returns></returns>
        /// <exception cref="FailedRequest">
        /// Exception for failed requests with ResponseResult<object> response
        /// </exception>
        /// <exception cref="FailedValidationRequest">
        /// Exception for failed validation requests with ResponseResult<Dictionary<string, List<string>>> response
        /// </exception>
        /// <exception cref="UnAuthorization">
        /// Exception for unAuthorization requests with ResponseResult<object> response
        /// </exception>
        private ResponseResult<T> SendRequest<T, M>(EndpointDetails endpointDetails, M bodyModel, bool waitingEmptyResponse = false)
            where T : class
        {
            // The model is serialized with Newtonsoft defaults. A null model becomes the text
            // "null" and is still sent as a body, even with DELETE.
            try
            {
                return SendRequest<T>(
                    endpointDetails,
                    SerializationHelper.JsonSerializeObject(bodyModel),
                    waitingEmptyResponse
                );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Send request to server with json string
        /// </summary>
        /// <typeparam name="T">Type of data received (see ResponseResult)</typeparam>
        /// <param name="endpointDetails">An object containing information about the endpoint</param>
        /// <param name="bodyJson">json string</param>
        /// <param name="waitingEmptyResponse">Waiting for an empty response from the server or not?</param>
        /// <returns></returns>
        /// <exception cref="FailedRequest">
        /// Exception for failed requests with ResponseResult<object> response
        /// </exception>
        /// <exception cref="FailedValidationRequest">
        /// Exception for failed validation requests with ResponseResult<Dictionary<string, List<string>>> response
        /// </exception>
        /// <exception cref="UnAuthorization">
        /// Exception for unAuthorization requests with ResponseResult<object> response
        /// </exception>
        private ResponseResult<T> SendRequest<T>(EndpointDetails endpointDetails, string bodyJson = null, bool waitingEmptyResponse = false)
            where T : class
        {
            var requestMessage = new HttpRequestMessage
            {
                RequestUri = endpointDetails.Uri,
                Method = endpointDetails.HttpMethod,
            };

            // A body is attached only when JSON is given, so the GET calls send no content.
            if (bodyJson != null)
            {
                requestMessage.Content = new StringContent(bodyJson, System.Text.Encoding.UTF8, "application/json");
            }

            // Added to every request, including before any token is set. The value is rebuilt from
            // JWT_token each time.
            requestMessage.Headers.Add(_authHeaderName, _authHeaderValue);

            // Blocks the calling thread until the response and then its body are read. Transport
            // errors surface as AggregateException, not as the types below.
            var response = _client.SendAsync(requestMessage).Result;
            var resultString = response.Content.ReadAsStringAsync().Result;

            // 404 and 401 are checked before the body, so their ResponseData is always null. No
            // other status code is checked here.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                throw new FailedRequest(response.ReasonPhrase, response.StatusCode, null);
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // Raised before the body is read, so the message is only the reason phrase.
                throw new UnAuthorization(response.ReasonPhrase, response.StatusCode, null);
            }
            else if (string.IsNullOrEmpty(resultString) && !waitingEmptyResponse)
                throw new FailedRequest("Відповідь порожня.", response.StatusCode, null);

            try
            {

                // The caller asked not to parse. data stays null and is_success stays false, even
                // on success.
                if (waitingEmptyResponse)
                    return new ResponseResult<T>
                    {
                        message = response.ReasonPhrase,
                        status_code = (int)response.StatusCode
                    };

                // Success is decided by is_success in the body. A parse failure or a false flag
                // both go to the catch below.
                var ResponseData = SerializationHelper.JsonDeSerializeObject<ResponseResult<T>>(resultString);

                if (!ResponseData.is_success) throw new Exception();

                return ResponseData;
            }
            catch
            {
                // Error parsing falls through three shapes: the validation dictionary, then a
                // plain object, then nothing.
                ResponseResult<Dictionary<string, List<string>>> ResponseDataError;

                try
                {
                    // Succeeds for any error body whose data is null, missing or a map of string
                    // lists. Most failure envelopes therefore end as FailedValidationRequest.
                    ResponseDataError = SerializationHelper.JsonDeSerializeObject<ResponseResult<Dictionary<string, List<string>>>>(resultString);
                }
                catch
                {
                    ResponseResult<object> ResponseDataError2;
                    try
                    {
                        // Reached when data has another shape, for example a string. Its message
                        // is then passed on.
                        ResponseDataError2 = SerializationHelper.JsonDeSerializeObject<ResponseResult<object>>(resultString);
                    }
                    catch
                    {
                        // The body is not valid JSON for the envelope, so only the HTTP reason
                        // phrase is left.
                        throw new FailedRequest(response.ReasonPhrase, response.StatusCode, null);
                    }

                    throw new FailedRequest(ResponseDataError2.message, response.StatusCode, ResponseDataError2);
                }

                // With no message, the exception text from the server is used as the exception
                // message.
                if (string.IsNullOrEmpty(ResponseDataError.message))
                {
                    ResponseDataError.message = ResponseDataError.exception;
                }

                throw new FailedValidationRequest(ResponseDataError.message, response.StatusCode, ResponseDataError);
            }
        }
    }
}
