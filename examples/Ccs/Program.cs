// Example of 015: the ClientCommunicationService client against the loopback stand-in of its server
// (stubs/CcsServer): sign in, register, confirm, list and delete a marketplace device, and a LiqPay payment.
using System;
using System.Text;
using ClientCommunicationService;
using ClientCommunicationService.DTOs.Requests;
using ClientCommunicationService.DTOs.Requests.LiqPay;
using ClientCommunicationService.DTOs.Requests.Marketplace;

using (var server = new CcsServer.Server())
{
    // The client talks only to the address the server reports.
    var ccs = new CCS(new CCSOptions { ServiceUri = server.Url });
    Console.WriteLine($"Status: {ccs.Request.Status().data}, signed in: {ccs.Request.StatusAuth()}");
    // The signature is the base64 of a fixed text; the StatusAuth call after it shows the state
    // after sign-in.
    ccs.Request.AuthGetJWT(new AuthGetJWT_request { signature_base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("signed secure token")) });
    Console.WriteLine($"Signed in: {ccs.Request.StatusAuth()}");

    // The id of the registered device is reused to confirm and then delete that same device.
    var device = ccs.Request.MarketplaceDeviceRegister(new MarketplaceDeviceRegisterRequest { edrpou = "12345678", name = "Каса 1", certificate = "MIIB..." }).data;
    Console.WriteLine($"Registered {device.Name}: {device.Id} {device.State}");
    ccs.Request.MarketplaceDeviceConfirm(new MarketplaceDeviceConfirmRequest { device_id = device.Id });
    foreach (var listed in ccs.Request.MarketplaceDeviceList().data)
        Console.WriteLine($"Listed {listed.Name}: {listed.Id} {listed.State}");
    ccs.Request.MarketplaceDeviceDelete(new MarketplaceDeviceDeleteRequest { device_id = device.Id });
    // The list is read again after the delete to show its new count.
    Console.WriteLine($"After delete: {ccs.Request.MarketplaceDeviceList().data.Count} devices");

    // The order id order-1 is reused below to ask for the status of this same payment.
    var payment = ccs.Request.LiqpayPaymentQr(new SendQRPaymentLiqPay_request { order_id = "order-1", amount = 100m, description = "Підписка" }).data;
    Console.WriteLine($"QR payment {payment.order_id}: {payment.href}");
    Console.WriteLine($"Payment status: {ccs.Request.PaymentStatusLiqpay(new PaymentStatus_request { order_id = "order-1" }).data.status}");
}
