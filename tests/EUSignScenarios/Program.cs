// One group of 022's public calls a run (the argument names it); prints what they gave, one "name=value" a line.
using System;
using System.IO;
using System.Linq;
using System.Text;
using EUSignCP;

/// <summary>
/// Runs one scenario of IEUSignCP calls, picked by the first argument, inside a new temporary
/// directory and prints each result as a name=value line. The helpers build small DER certificates,
/// turn a certificate into a password-protected key read through a context, and turn enveloped data
/// or files back into text. Main makes the temporary directory current so that every relative file
/// name used by the scenarios lands there. It returns 0 after a scenario finishes, prints the error
/// code and returns 1 when an EUSignCPException escapes, and deletes the directory in either case.
/// </summary>
static class Program
{
    // certificates with the DER head the stand-in reads (SEQUENCE { SEQUENCE { [0] version, serialNumber, subject } }):
    // serials 1001, 1002 (whose subject holds the organisation code 12345678) and 1003
    static readonly byte[][] Recipients = { Certificate(0x1001, "first"), Certificate(0x1002, "second 12345678") };
    /// <summary>
    /// Kept out of Recipients so that a key built from it is never one of the addressees of data
    /// enveloped to Recipients.
    /// </summary>
    static readonly byte[] Third = Certificate(0x1003, "third");
    /// <summary>
    /// Parallel arrays: entry i names Recipients[i] by issuer and serial, and the serial strings
    /// are the hexadecimal digits of 0x1001 and 0x1002.
    /// </summary>
    static readonly string[] Issuers = { "O=Stand-in CA", "O=Stand-in CA" }, Serials = { "1001", "1002" };
    /// <summary>
    /// Written to report.txt by Main before any scenario runs, and also enveloped directly as
    /// bytes.
    /// </summary>
    static readonly byte[] Report = Encoding.UTF8.GetBytes("report");

    /// <summary>
    /// Builds one TLV: the tag, a single length byte, then all contents joined in order; for
    /// example Der(2, {2}) gives 02 01 02.
    /// </summary>
    static byte[] Der(byte tag, params byte[][] contents)
    {
        var body = contents.SelectMany(c => c).ToArray();
        // The length uses the one-byte short form, so a body must stay under 128 bytes to be read
        // back as the same length.
        return new[] { tag, (byte)body.Length }.Concat(body).ToArray();
    }

    /// <summary>
    /// Only the low two bytes of the serial are kept, so 0x1001 becomes the INTEGER 02 02 10 01.
    /// For "second 12345678" the version field takes 5 bytes, the serial 4 and the subject 17, so
    /// the inner SEQUENCE is 28 bytes and the whole certificate is 30.
    /// </summary>
    static byte[] Certificate(int serial, string subject) =>
        Der(0x30, Der(0x30, Der(0xA0, Der(2, new byte[] { 2 })), Der(2, new[] { (byte)(serial >> 8), (byte)serial }), Der(0x0C, Encoding.UTF8.GetBytes(subject))));

    // a private key as the stand-in keeps it: its certificate protected by its password
    static IntPtr Key(IntPtr context, byte[] certificate)
    {
        byte[] key;
        IntPtr privateKey;
        IEUSignCP.EU_CERT_OWNER_INFO owner;
        // The protected certificate bytes serve as the key blob, and the same password is passed
        // to the read on the next line; the owner info it returns is discarded.
        IEUSignCP.ProtectDataByPassword(certificate, "password", out key);
        IEUSignCP.CtxReadPrivateKeyBinary(context, key, "password", out owner, out privateKey);
        return privateKey;
    }

    static string Developed(IntPtr privateKey, byte[] enveloped)
    {
        byte[] data;
        IEUSignCP.EU_SENDER_INFO sender;
        // The null argument is passed through unchanged, and the sender info is ignored; only the
        // developed bytes are returned, decoded as UTF-8.
        IEUSignCP.CtxDevelopData(privateKey, enveloped, null, out data, out sender);
        return Text(data);
    }

    static string DevelopedFile(IntPtr privateKey, string envelopedFileName)
    {
        IEUSignCP.EU_SENDER_INFO sender;
        // Each call writes over developed.txt, so a caller must read the result before the next
        // call; the read just below does this.
        IEUSignCP.CtxDevelopFile(privateKey, envelopedFileName, null, "developed.txt", out sender);
        return File.ReadAllText("developed.txt");
    }

    static void Print(string name, object value) => Console.WriteLine(name + "=" + value);

    static string Text(byte[] data) => Encoding.UTF8.GetString(data);

    /// <summary>
    /// With no arguments, args[0] throws an exception that the catch does not handle, although
    /// finally still runs. An unknown name matches no case, prints nothing and returns 0.
    /// </summary>
    static int Main(string[] args)
    {
        // The random GUID in the name keeps concurrent runs from sharing files.
        string directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EUSign-" + Guid.NewGuid())).FullName;
        Environment.CurrentDirectory = directory;
        File.WriteAllBytes("report.txt", Report);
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
                case "files": Files(); break;
                case "recipients": ByIssuerAndCode(); break;
                case "dynamic": DynamicKey(); break;
                case "append": Append(); break;
                case "keys": Keys(); break;
                case "raw": RawVerifyHash(); break;
            }
            return 0;
        }
        catch (IEUSignCP.EUSignCPException e)
        {
            // Lines printed by the scenario before the failure stay in the output, so the error
            // line shows how far the scenario got.
            Print("error", e.errorCode);
            return 1;
        }
        finally
        {
            // Moves out of the directory before deleting it and everything inside it recursively.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(directory, true);
        }
    }

    static void Envelop()
    {
        byte[] enveloped = null, data;
        string envelopedText = null, fromText;
        IEUSignCP.EU_SENDER_INFO sender;
        // enveloped starts as null and is filled through ref; the binary and string overloads are
        // each developed with the matching DevelopDataEx overload.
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
        // Same protected bytes with a different password; unprotectedWrong is printed only if this
        // call returns instead of throwing.
        IEUSignCP.UnprotectDataByPassword(protectedData, "wrong", out data);
        Print("unprotectedWrong", Text(data));
    }

    static void Context()
    {
        IntPtr context, privateKey, otherKey;
        IEUSignCP.EU_CERT_OWNER_INFO owner;
        IEUSignCP.CtxCreate(out context);
        IEUSignCP.CtxSetParameter(context, "ResolveOIDs", true);
        byte[] key;
        // Builds the key from the second certificate, so the owner printed below and the sender of
        // the envelope are both serial 1002.
        IEUSignCP.ProtectDataByPassword(Recipients[1], "password", out key);
        IEUSignCP.CtxReadPrivateKeyBinary(context, key, "password", out owner, out privateKey);
        Print("owner", owner.subjectCN + " " + owner.serial);
        byte[] enveloped, data, certificate = new byte[0];
        // Envelops to both Recipients with the key read above.
        IEUSignCP.CtxEnvelopData(privateKey, Recipients, 1, true, true, Encoding.UTF8.GetBytes("for two"), out enveloped);
        int count, type;
        string issuer, serial, keyID;
        IEUSignCP.CtxGetRecipientsCount(context, enveloped, out count);
        // Index 0 asks for the first recipient entry in the envelope.
        IEUSignCP.CtxGetRecipientInfo(context, 0, enveloped, out type, out issuer, out serial, out keyID);
        Print("recipients", count + " " + serial);
        bool dynamicKey;
        IEUSignCP.EU_CERT_INFO_EX senderInfo;
        IEUSignCP.CtxGetSenderInfo(context, enveloped, Recipients[0], out dynamicKey, out senderInfo, ref certificate);
        // Prints whether the certificate filled through ref is byte-for-byte the second
        // certificate, the one whose key enveloped the data.
        Print("sender", senderInfo.serial + " " + certificate.SequenceEqual(Recipients[1]));
        IEUSignCP.EU_SENDER_INFO sender;
        IEUSignCP.CtxDevelopData(privateKey, enveloped, null, out data, out sender);
        Print("developed", Text(data) + " from " + sender.serial);
        // Third is not an addressee of the envelope, so this shows what developing with a key
        // outside the recipient list gives.
        otherKey = Key(context, Third);
        IEUSignCP.CtxDevelopData(otherKey, enveloped, null, out data, out sender);
        Print("developedByOther", Text(data));
    }

    static void Files()
    {
        IntPtr context;
        IEUSignCP.CtxCreate(out context);
        IntPtr first = Key(context, Recipients[0]), second = Key(context, Recipients[1]), third = Key(context, Third);
        // This first file is enveloped with no context key and is developed the same way just
        // below.
        IEUSignCP.EnvelopFileToRecipientsEx(Recipients, 1, false, "report.txt", "report.p7e");
        IEUSignCP.EU_SENDER_INFO sender;
        IEUSignCP.DevelopFileEx("report.p7e", null, "developed.txt", out sender);
        Print("developed", File.ReadAllText("developed.txt"));
        IEUSignCP.CtxEnvelopFile(first, Recipients, 1, true, true, "report.txt", "fromFirst.p7e");
        int count, type;
        string issuer, serial, keyID;
        IEUSignCP.CtxGetFileRecipientsCount(context, "fromFirst.p7e", out count);
        // Index 1 asks for the second recipient entry in fromFirst.p7e.
        IEUSignCP.CtxGetFileRecipientInfo(context, 1, "fromFirst.p7e", out type, out issuer, out serial, out keyID);
        bool dynamicKey;
        IEUSignCP.EU_CERT_INFO_EX senderInfo;
        byte[] certificate = new byte[0];
        IEUSignCP.CtxGetFileSenderInfo(context, "fromFirst.p7e", Recipients[1], out dynamicKey, out senderInfo, ref certificate);
        Print("recipients", count + " " + serial + " from " + senderInfo.serial);
        // The first string is built before the second DevelopedFile call overwrites developed.txt,
        // so both results survive.
        Print("developedByBoth", DevelopedFile(first, "fromFirst.p7e") + " " + DevelopedFile(second, "fromFirst.p7e"));
        Print("developedByThird", DevelopedFile(third, "fromFirst.p7e"));
    }

    static void ByIssuerAndCode()
    {
        IntPtr context;
        IEUSignCP.CtxCreate(out context);
        IntPtr first = Key(context, Recipients[0]), second = Key(context, Recipients[1]);
        string text = null, envelopedText = null;
        // data starts as Report and text as null, so the byte form is the one enveloped; enveloped
        // is filled through ref.
        byte[] enveloped = new byte[0], data = Report;
        // The recipients are named by the parallel Issuers and Serials arrays, not by their
        // certificates.
        IEUSignCP.EnvelopDataEx(Issuers, Serials, false, ref text, ref data, ref envelopedText, ref enveloped);
        Print("bySerial", Developed(first, enveloped) + " " + Developed(second, enveloped));
        // Addressed by organisation code: 12345678 appears only in the second certificate's
        // subject, and enveloped is overwritten by this call.
        IEUSignCP.EnvelopDataToRecipientsWithOCode("12345678", 1, false, Report, ref enveloped);
        Print("byCode", Developed(second, enveloped));
        Print("byCodeOther", Developed(first, enveloped));
    }

    static void DynamicKey()
    {
        IntPtr context;
        IEUSignCP.CtxCreate(out context);
        IntPtr first = Key(context, Recipients[0]), second = Key(context, Recipients[1]);
        byte[] enveloped, certificate = new byte[0];
        bool dynamicKey;
        IEUSignCP.EU_CERT_INFO_EX senderInfo;
        IEUSignCP.EnvelopDataExWithDynamicKey(Issuers, Serials, false, false, Report, out enveloped);
        // The dynamicKey flag filled here is printed next to the first recipient's result.
        IEUSignCP.CtxGetSenderInfo(context, enveloped, Recipients[0], out dynamicKey, out senderInfo, ref certificate);
        Print("bySerial", Developed(first, enveloped) + " " + dynamicKey);
        IEUSignCP.EnvelopDataToRecipientsWithDynamicKey(Recipients, false, false, Report, out enveloped);
        Print("byCertificate", Developed(second, enveloped));
        IEUSignCP.EnvelopFileExWithDynamicKey(Issuers, Serials, false, false, "report.txt", "bySerial.p7e");
        IEUSignCP.EnvelopFileToRecipientsWithDynamicKey(Recipients, false, false, "report.txt", "byCertificate.p7e");
        // Reads the flag again, this time from the certificate-addressed file.
        IEUSignCP.CtxGetFileSenderInfo(context, "byCertificate.p7e", Recipients[0], out dynamicKey, out senderInfo, ref certificate);
        Print("files", DevelopedFile(second, "bySerial.p7e") + " " + DevelopedFile(first, "byCertificate.p7e") + " " + dynamicKey);
    }

    static void Append()
    {
        IntPtr context;
        IEUSignCP.CtxCreate(out context);
        IntPtr first = Key(context, Recipients[0]), third = Key(context, Third);
        byte[] toSecond, enveloped;
        int count;
        // Envelops to the second recipient only, with first as the sender, so later appends can be
        // compared against it.
        IEUSignCP.CtxEnvelopData(first, new[] { Recipients[1] }, 1, false, true, Report, out toSecond);
        // Copies the envelope to disk for the file forms of the append calls below.
        File.WriteAllBytes("toSecond.p7e", toSecond);
        // The recipient count is printed together with what first, the sender, develops from the
        // result.
        IEUSignCP.EnvelopAppendData(Report, toSecond, out enveloped);
        IEUSignCP.CtxGetRecipientsCount(context, enveloped, out count);
        Print("sender", count + " " + Developed(first, enveloped));
        // Adds Third by certificate; the next call adds it by the third key, passing null for the
        // certificate argument.
        IEUSignCP.EnvelopAppendDataEx(Report, Third, toSecond, out enveloped);
        Print("certificate", Developed(third, enveloped));
        IEUSignCP.CtxEnvelopAppendData(third, Report, null, toSecond, out enveloped);
        Print("key", Developed(third, enveloped));
        IEUSignCP.EnvelopAppendFile("report.txt", "toSecond.p7e", "sender.p7e");
        IEUSignCP.EnvelopAppendFileEx("report.txt", Third, "toSecond.p7e", "certificate.p7e");
        IEUSignCP.CtxEnvelopAppendFile(third, "report.txt", null, "toSecond.p7e", "key.p7e");
        Print("files", DevelopedFile(first, "sender.p7e") + " " + DevelopedFile(third, "certificate.p7e") + " " + DevelopedFile(third, "key.p7e"));
        // Develops the original toSecond with the third key, to show whether the appends above
        // changed it.
        Print("before", Developed(third, toSecond));
    }

    static void Keys()
    {
        IntPtr context, privateKey;
        IEUSignCP.EU_CERT_OWNER_INFO owner;
        byte[] key;
        IEUSignCP.CtxCreate(out context);
        IEUSignCP.ProtectDataByPassword(Third, "media password", out key);
        // The file name carries the same 1 and 0 that are passed to EU_KEY_MEDIA on the next line,
        // along with the same password.
        File.WriteAllBytes("EUSignCP-key-1-0.dat", key);
        IEUSignCP.CtxReadPrivateKey(context, new IEUSignCP.EU_KEY_MEDIA(1, 0, "media password"), out owner, out privateKey);
        Print("media", owner.serial);
        // Reads the same key blob with a password other than "media password"; the result reaches
        // the output only as Main's error line, since nothing is printed after it.
        IEUSignCP.CtxReadPrivateKeyBinary(context, key, "wrong", out owner, out privateKey);
    }

    static void RawVerifyHash()
    {
        // The text is exactly 32 UTF-8 bytes.
        byte[] hash = Encoding.UTF8.GetBytes("a hash of 32 bytes, as GOST 34.3");
        // The signature is the serial text "1001", a NUL byte, then the 32 hash bytes: 37 bytes in
        // all.
        byte[] signature = Encoding.UTF8.GetBytes("1001\0").Concat(hash).ToArray();
        IEUSignCP.EU_SIGN_INFO signInfo;
        Print("verified", IEUSignCP._RawVerifyHash(null, hash, null, signature, out signInfo) + " " + signInfo.serial);
        // Flips the low bit of the first hash byte ('a', 0x61, becomes 0x60) and leaves the
        // signature as it was.
        hash[0] ^= 1;
        Print("changed", IEUSignCP._RawVerifyHash(null, hash, null, signature, out signInfo));
    }

    static void Session()
    {
        IntPtr client, server, loaded, dynamicClient, dynamicServer;
        byte[] clientData, serverData, encrypted, decrypted, saved;
        // Both sides take four steps in a fixed order: client step 1, server step 1, client step
        // 2, then server step 2, each consuming the data the other side just produced.
        IEUSignCP.ClientSessionCreateStep1(3600, out client, out clientData);
        IEUSignCP.ServerSessionCreateStep1(3600, clientData, out server, out serverData);
        // Checked after only the first server step, for comparison with the check after step 2.
        Print("initializedBefore", IEUSignCP.SessionIsInitialized(server));
        IEUSignCP.ClientSessionCreateStep2(client, serverData, out clientData);
        IEUSignCP.ServerSessionCreateStep2(server, clientData);
        Print("initialized", IEUSignCP.SessionIsInitialized(client) + " " + IEUSignCP.SessionIsInitialized(server));
        IEUSignCP.SessionEncrypt(client, Encoding.UTF8.GetBytes("to the server"), out encrypted);
        IEUSignCP.SessionDecrypt(server, encrypted, out decrypted);
        // Also prints whether the ciphertext text differs from the plaintext.
        Print("decrypted", Text(decrypted) + " " + (Text(encrypted) != Text(decrypted)));
        byte[] inPlace = Encoding.UTF8.GetBytes("in place");
        // The server encrypts the buffer in place, and the decryption below is done by a session
        // restored from the client's saved state.
        IEUSignCP.SessionEncryptContinue(server, ref inPlace);
        IEUSignCP.SessionSave(client, out saved);
        IEUSignCP.SessionLoad(saved, out loaded);
        IEUSignCP.SessionDecryptContinue(loaded, ref inPlace);
        Print("loaded", Text(inPlace));
        IEUSignCP.EU_CERT_INFO peer;
        IEUSignCP.SessionGetPeerCertificateInfo(server, out peer);
        Print("peer", peer.subjectCN);
        // Uses the first certificate as the other party; the server side is built only from the
        // client's data.
        IEUSignCP.ClientDynamicKeySessionCreate(60, Recipients[0], out dynamicClient, out clientData);
        IEUSignCP.ServerDynamicKeySessionCreate(60, clientData, out dynamicServer);
        IEUSignCP.SessionEncrypt(dynamicClient, Encoding.UTF8.GetBytes("dynamic"), out encrypted);
        IEUSignCP.SessionDecrypt(dynamicServer, encrypted, out decrypted);
        Print("dynamic", Text(decrypted));
        // Destroys all five sessions; this loop does not run if a call above throws.
        foreach (var session in new[] { client, server, loaded, dynamicClient, dynamicServer })
            IEUSignCP.SessionDestroy(session);
    }

    static void SecureConnection()
    {
        bool running;
        IEUSignCP.SCClientStart();
        IEUSignCP.SCClientIsRunning(out running);
        // The gate is registered under 8443, the same value the removal calls use.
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
        // Removes the same gate again after the client has stopped; it is seen in the output only
        // as Main's error line if it throws.
        IEUSignCP.SCClientRemoveGate(8443);
    }

    static void Headers()
    {
        byte[] withCrypto, transport;
        IEUSignCP.AppendCryptoHeader("UA1", IEUSignCP.EU_HEADER_PART_TYPE.ENCRYPTED, Encoding.UTF8.GetBytes("report"), out withCrypto);
        // Wraps the crypto-headed bytes in a transport header, so parsing has to undo the layers
        // from the outside in.
        IEUSignCP.AppendTransportHeader("UA1", "report.xml", "user@example.com", null, withCrypto, out transport);
        IEUSignCP.EU_TRANSPORT_HEADER transportHeader;
        IEUSignCP.ParseTransportHeader(transport, out transportHeader);
        IEUSignCP.EU_CRYPTO_HEADER cryptoHeader;
        // The inner crypto header is parsed from the cryptoData taken out of the transport header.
        IEUSignCP.ParseCryptoHeader(transportHeader.cryptoData, out cryptoHeader);
        Print("parsed", transportHeader.receiptNumber + " " + cryptoHeader.caType + " " + cryptoHeader.headerType + " " + Text(cryptoHeader.cryptoData));
    }
}
