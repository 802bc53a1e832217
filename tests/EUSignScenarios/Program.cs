// One group of 022's public calls a run (the argument names it); prints what they gave, one "name=value" a line.
using System;
using System.Text;
using EUSignCP;

static class Program
{
    static readonly byte[][] Recipients = { Encoding.UTF8.GetBytes("first recipient"), Encoding.UTF8.GetBytes("second recipient") };

    static void Print(string name, object value) => Console.WriteLine(name + "=" + value);

    static string Text(byte[] data) => Encoding.UTF8.GetString(data);

    static int Main(string[] args)
    {
        try
        {
            switch (args[0])
            {
                case "envelop": Envelop(); break;
                case "password": Password(); break;
                case "context": Context(); break;
                case "session": Session(); break;
                case "scc": SecureConnection(); break;
                case "headers": Headers(); break;
            }
            return 0;
        }
        catch (IEUSignCP.EUSignCPException e)
        {
            Print("error", e.errorCode);
            return 1;
        }
    }

    static void Envelop()
    {
        byte[] enveloped = null, data;
        string envelopedText = null, fromText;
        IEUSignCP.EU_SENDER_INFO sender;
        IEUSignCP.EnvelopDataToRecipientsEx(Recipients, 1, false, Encoding.UTF8.GetBytes("binary data"), ref enveloped);
        IEUSignCP.DevelopDataEx(enveloped, null, out data, out sender);
        Print("developed", Text(data));
        IEUSignCP.EnvelopDataToRecipientsEx(Recipients, 1, false, "text data", ref envelopedText);
        IEUSignCP.DevelopDataEx(envelopedText, null, out data, out sender);
        Print("developedText", Text(data));
    }

    static void Password()
    {
        byte[] protectedData, data;
        IEUSignCP.ProtectDataByPassword(Encoding.UTF8.GetBytes("secret"), "right", out protectedData);
        IEUSignCP.UnprotectDataByPassword(protectedData, "right", out data);
        Print("unprotected", Text(data));
        IEUSignCP.UnprotectDataByPassword(protectedData, "wrong", out data);
        Print("unprotectedWrong", Text(data));
    }

    static void Context()
    {
        IntPtr context, privateKey, otherKey;
        IEUSignCP.EU_CERT_OWNER_INFO owner;
        IEUSignCP.CtxCreate(out context);
        IEUSignCP.CtxSetParameter(context, "ResolveOIDs", true);
        IEUSignCP.CtxReadPrivateKeyBinary(context, Recipients[1], "password", out owner, out privateKey);
        Print("owner", owner.subjectCN + " " + owner.serial);
        byte[] enveloped, data, certificate = new byte[0];
        IEUSignCP.CtxEnvelopData(privateKey, Recipients, 1, true, true, Encoding.UTF8.GetBytes("for two"), out enveloped);
        int count, type;
        string issuer, serial, keyID;
        IEUSignCP.CtxGetRecipientsCount(context, enveloped, out count);
        IEUSignCP.CtxGetRecipientInfo(context, 0, enveloped, out type, out issuer, out serial, out keyID);
        Print("recipients", count + " " + serial);
        bool dynamicKey;
        IEUSignCP.EU_CERT_INFO_EX senderInfo;
        IEUSignCP.CtxGetSenderInfo(context, enveloped, Recipients[0], out dynamicKey, out senderInfo, ref certificate);
        Print("sender", senderInfo.serial + " " + Text(certificate));
        IEUSignCP.EU_SENDER_INFO sender;
        IEUSignCP.CtxDevelopData(privateKey, enveloped, null, out data, out sender);
        Print("developed", Text(data) + " from " + sender.serial);
        IEUSignCP.CtxReadPrivateKeyBinary(context, Encoding.UTF8.GetBytes("not a recipient"), "password", out owner, out otherKey);
        IEUSignCP.CtxDevelopData(otherKey, enveloped, null, out data, out sender);
        Print("developedByOther", Text(data));
    }

    static void Session()
    {
        IntPtr client, server, loaded, dynamicClient, dynamicServer;
        byte[] clientData, serverData, encrypted, decrypted, saved;
        IEUSignCP.ClientSessionCreateStep1(3600, out client, out clientData);
        IEUSignCP.ServerSessionCreateStep1(3600, clientData, out server, out serverData);
        Print("initializedBefore", IEUSignCP.SessionIsInitialized(server));
        IEUSignCP.ClientSessionCreateStep2(client, serverData, out clientData);
        IEUSignCP.ServerSessionCreateStep2(server, clientData);
        Print("initialized", IEUSignCP.SessionIsInitialized(client) + " " + IEUSignCP.SessionIsInitialized(server));
        IEUSignCP.SessionEncrypt(client, Encoding.UTF8.GetBytes("to the server"), out encrypted);
        IEUSignCP.SessionDecrypt(server, encrypted, out decrypted);
        Print("decrypted", Text(decrypted) + " " + (Text(encrypted) != Text(decrypted)));
        byte[] inPlace = Encoding.UTF8.GetBytes("in place");
        IEUSignCP.SessionEncryptContinue(server, ref inPlace);
        IEUSignCP.SessionSave(client, out saved);
        IEUSignCP.SessionLoad(saved, out loaded);
        IEUSignCP.SessionDecryptContinue(loaded, ref inPlace);
        Print("loaded", Text(inPlace));
        IEUSignCP.EU_CERT_INFO peer;
        IEUSignCP.SessionGetPeerCertificateInfo(server, out peer);
        Print("peer", peer.subjectCN);
        IEUSignCP.ClientDynamicKeySessionCreate(60, Recipients[0], out dynamicClient, out clientData);
        IEUSignCP.ServerDynamicKeySessionCreate(60, clientData, out dynamicServer);
        IEUSignCP.SessionEncrypt(dynamicClient, Encoding.UTF8.GetBytes("dynamic"), out encrypted);
        IEUSignCP.SessionDecrypt(dynamicServer, encrypted, out decrypted);
        Print("dynamic", Text(decrypted));
        foreach (var session in new[] { client, server, loaded, dynamicClient, dynamicServer })
            IEUSignCP.SessionDestroy(session);
    }

    static void SecureConnection()
    {
        bool running;
        IEUSignCP.SCClientStart();
        IEUSignCP.SCClientIsRunning(out running);
        IEUSignCP.SCClientAddGate("gate", 8443, "localhost", 443, null, null);
        IEUSignCP.EU_SCC_STATISTIC statistic;
        IEUSignCP.SCClientGetStatistic(out statistic);
        Print("running", running + " " + statistic.gatedSessions);
        IEUSignCP.SCClientRemoveGate(8443);
        IEUSignCP.SCClientGetStatistic(out statistic);
        Print("removed", statistic.gatedSessions);
        IEUSignCP.SCClientStop();
        IEUSignCP.SCClientIsRunning(out running);
        Print("stopped", !running);
        IEUSignCP.SCClientRemoveGate(8443);
    }

    static void Headers()
    {
        byte[] withCrypto, transport;
        IEUSignCP.AppendCryptoHeader("UA1", IEUSignCP.EU_HEADER_PART_TYPE.ENCRYPTED, Encoding.UTF8.GetBytes("report"), out withCrypto);
        IEUSignCP.AppendTransportHeader("UA1", "report.xml", "user@example.com", null, withCrypto, out transport);
        IEUSignCP.EU_TRANSPORT_HEADER transportHeader;
        IEUSignCP.ParseTransportHeader(transport, out transportHeader);
        IEUSignCP.EU_CRYPTO_HEADER cryptoHeader;
        IEUSignCP.ParseCryptoHeader(transportHeader.cryptoData, out cryptoHeader);
        Print("parsed", transportHeader.receiptNumber + " " + cryptoHeader.caType + " " + cryptoHeader.headerType + " " + Text(cryptoHeader.cryptoData));
    }
}
