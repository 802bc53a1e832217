/*
 * Each test runs the client against its own in-process server. xUnit makes a new instance of the
 * class for every test, so the constructor starts a fresh server and client, and Dispose stops the
 * server afterwards; no device, token or payment carries over between tests. SignIn calls
 * AuthGetJWT, after which the tests expect the client to send the token it stored by itself.
 * Payment states that a payment service would change are set from the test through
 * SetPaymentStatus.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ClientCommunicationService;
using ClientCommunicationService.DTOs.Requests;
using ClientCommunicationService.DTOs.Requests.LiqPay;
using ClientCommunicationService.DTOs.Requests.Marketplace;
using ClientCommunicationService.Exceptions;
using ClientCommunicationServiceFramework.Enums;
using Xunit;

namespace Security.Tests
{
    // 015: the ClientCommunicationService client (CCS) against the loopback stand-in of its server.
    public sealed class CcsTests : IDisposable
    {
        readonly CcsServer.Server _server = new CcsServer.Server();
        readonly CCS _ccs;

        public CcsTests() => _ccs = new CCS(new CCSOptions { ServiceUri = _server.Url });

        void SignIn() => _ccs.Request.AuthGetJWT(new AuthGetJWT_request { signature_base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("signature")) });

        [Fact]
        public void Status_and_sign_in_keep_the_jwt()
        {
            Assert.Equal("OK", _ccs.Request.Status().data);
            // Before any AuthGetJWT, the client reports that it is not authorised.
            Assert.False(_ccs.Request.StatusAuth());
            Assert.False(string.IsNullOrEmpty(_ccs.Request.AuthGetSecureToken(new GetSecureToken_request { edrpou = "12345678", drfo = "1234567890" }).data));
            var jwt = _ccs.Request.AuthGetJWT(new AuthGetJWT_request { signature_base64 = "c2lnbmF0dXJl" });

            // The client keeps the returned token in JWT_token, and later calls rely on it.
            Assert.Equal(jwt.data, _ccs.Request.JWT_token);
            Assert.True(_ccs.Request.StatusAuth());
            // The certificate data must be a base64 SubjectPublicKeyInfo for an RSA key; the
            // import throws otherwise, and read is the count of bytes it used.
            RSA.Create().ImportSubjectPublicKeyInfo(Convert.FromBase64String(_ccs.Request.AuthGetServerCertificate().data), out var read);
            Assert.True(read > 0);
        }

        [Fact]
        public void Marketplace_devices_are_registered_confirmed_listed_and_deleted()
        {
            SignIn();
            var device = _ccs.Request.MarketplaceDeviceRegister(new MarketplaceDeviceRegisterRequest { edrpou = "12345678", name = "Cash desk", certificate = "MIIB" }).data;
            Assert.Equal(MarketplaceDeviceStates.WaitConfirm, device.State);

            _ccs.Request.MarketplaceDeviceConfirm(new MarketplaceDeviceConfirmRequest { device_id = device.Id });
            var listed = Assert.Single(_ccs.Request.MarketplaceDeviceList().data);
            Assert.Equal((device.Id, MarketplaceDeviceStates.Confirmed), (listed.Id, listed.State));

            Assert.Equal(device.Id, _ccs.Request.MarketplaceDeviceDelete(new MarketplaceDeviceDeleteRequest { device_id = device.Id }).data.Id);
            Assert.Empty(_ccs.Request.MarketplaceDeviceList().data);
            // Once it is deleted, the device is unknown to the server, so confirming it again must
            // fail.
            Assert.Throws<FailedRequest>(() => _ccs.Request.MarketplaceDeviceConfirm(new MarketplaceDeviceConfirmRequest { device_id = device.Id }));
        }

        [Fact]
        public void Marketplace_update_is_stored_and_shows_in_PTCS_stats()
        {
            SignIn();
            // A second of margin, so that a time stored within the same second still passes.
            var before = DateTime.UtcNow.AddSeconds(-1);
            _ccs.Request.MarketplaceUpdate(new UpdateMarketplaceData_request { data_base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"PTCS\":\"LiqPay\",\"public_key\":\"pk\",\"private_key\":\"sk\"}")) });

            var stats = _ccs.Request.MarketplacePTCSStats().data;
            // Stats are keyed by the PTCS value of the uploaded JSON.
            Assert.True(stats["LiqPay"].ToUniversalTime() >= before);
            var invalid = Assert.Throws<FailedValidationRequest>(() => _ccs.Request.MarketplaceUpdate(new UpdateMarketplaceData_request { data_base64 = "not base64" }));
            Assert.Contains("data_base64", invalid.ResponseData.data.Keys);
        }

        [Fact]
        public void LiqPay_payments_stay_unpaid_until_the_test_sets_a_state()
        {
            SignIn();
            var order = new PaymentStatus_request { order_id = "order-7" };
            Assert.Equal("unpaid", _ccs.Request.LiqpayPaymentQr(new SendQRPaymentLiqPay_request { order_id = "order-7", amount = 10m, description = "d" }).data.status);
            Assert.Equal("unpaid", _ccs.Request.PaymentStatusLiqpay(order).data.status);

            // Only this call moves order-7 past unpaid; the refund after it is expected to give
            // reversed.
            _server.SetPaymentStatus("order-7", "success");
            Assert.Equal("success", _ccs.Request.PaymentStatusLiqpayCallback(order).data.status);
            Assert.Equal("reversed", _ccs.Request.LiqpayPaymentRefund(new RefundPaymentLiqPay_request { order_id = "order-7", amount = 10m }).data.status);
            // Each status the order went through is listed once, in order.
            Assert.Equal(new[] { "unpaid", "success", "reversed" }, _ccs.Request.PaymentStatusLiqpayCallbacksList(order).data.Select(c => c.status));

            Assert.Equal("unpaid", _ccs.Request.LiqpayPaymentInvoice(new InvoicePaymentLiqPay_request { order_id = "inv-1", amount = 5m, description = "d" }).data.status);
            Assert.Equal("invoice_cancelled", _ccs.Request.LiqpayPaymentInvoiceCancel(new InvoiceCancelPaymentLiqPay_request { order_id = "inv-1" }).data.status);
        }

        [Fact]
        public void Errors_map_to_the_client_exceptions()
        {
            // There has been no SignIn yet, so the request carries no token.
            var unauthorized = Assert.Throws<UnAuthorization>(() => _ccs.Request.MarketplaceDeviceList());
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, unauthorized.StatusCode);
            var invalid = Assert.Throws<FailedValidationRequest>(() => _ccs.Request.AuthGetJWT(new AuthGetJWT_request()));
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, invalid.StatusCode);
            Assert.Contains("signature_base64", invalid.ResponseData.data.Keys);
            // A rejected AuthGetJWT leaves the token empty rather than null.
            Assert.Equal(string.Empty, _ccs.Request.JWT_token);
            SignIn();
            // An order that was never created gives 404, raised as FailedRequest.
            var notFound = Assert.Throws<FailedRequest>(() => _ccs.Request.PaymentStatusLiqpay(new PaymentStatus_request { order_id = "none" }));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, notFound.StatusCode);
        }

        public void Dispose() => _server.Dispose();
    }
}
