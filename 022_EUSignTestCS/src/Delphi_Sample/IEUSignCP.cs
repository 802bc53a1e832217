using System;
using System.Runtime.InteropServices;

namespace EUSignCP
{
    public partial class IEUSignCP
    {
        /** Проверка данных и подписи, общий случай
          \param[in] dataString УНИКОД строка с данными в UTF-16LE кодировке, которые подписаны (NULL - данные подписаны в бинарном виде)
          \param[in] dataBinary Данные, которые подписаны в бинарном виде (NULL - данные подписаны в виде УНИКОД строки)
          Длина данных ограничена сверху значением EU_MAX_DATA_LENGTH
          \param[in] signIndex Индекс проверяемой подписи
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
          \param[in] signString УНИКОД строка с формируемой подписью в формате Base64 (NULL - подпись расположена
            в бинарном виде в параметре signBinary)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] signBinary Подпись, которая сформирована в бинарном виде (NULL - подпись расположена
            в формате Base64 в параметре signString)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OCSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статуса сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataOnTimeEx(
                string dataString,
                byte[] dataBinary,
                int signIndex,
                string signString,
                byte[] signBinary,
                string onTimeString,
                bool offline,
                bool noCRL,
                out EU_SIGN_INFO signInfo)
        {
            // Wraps EUVerifyDataOnTimeEx. It passes the signed data, the signature and an optional
            // check time, then builds an EU_SIGN_INFO from the native sign-info buffer. Every
            // outcome is reported as a return code, and exceptions raised inside the try block do
            // not leave the method.
            EUMarshal dataMarshal = null;
            EUMarshal signMarshal = null;
            EUMarshal binarySignMarshal = null;
            EUMarshal onTimeMarshal = null;
            // The initializer is required for definite assignment. The parse below is skipped when
            // onTimeString is null, but onTime is still named further down.
            SYSTEMTIME onTime = new SYSTEMTIME();
            EUMarshal signInfoBinaryMarshal = null;

            // signInfo is an out parameter, so it gets an empty value (filled false, no native
            // pointer) before the first possible return. Callers see this value on every error
            // path.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            // The time string is parsed before any unmanaged buffer exists, so the early
            // EU_ERROR_BAD_PARAMETER return has nothing to release. A null string skips the parse
            // and means no check time is given.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;   
            }
            try
            {
                // Empty marshals stand in for every optional argument. This lets the native call
                // below read DataPtr and DataLength without a null check when the caller leaves an
                // argument null.
                dataMarshal = new EUMarshal();
                signMarshal = new EUMarshal();
                binarySignMarshal = new EUMarshal();
                onTimeMarshal = new EUMarshal();
                // This is the output buffer for the native sign info. Only bytes 0 to 3 are
                // cleared here, and bytes 4 to 163 stay as EUMarshal(164) leaves them.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                // The string form wins: if both dataString and dataBinary are set, dataBinary is
                // ignored. If both are null, the empty marshal is passed.
                if (dataString != null)
                {
                    dataMarshal = new EUMarshal(dataString, false);
                }
                else if (dataBinary != null)
                {
                    dataMarshal = new EUMarshal(dataBinary);
                }

                // The Base64 string takes precedence over signBinary. It travels as a pointer
                // alone, while the binary signature is passed with its DataLength.
                if (signString != null)
                {
                    signMarshal = new EUMarshal(signString);
                }
                else if (signBinary != null)
                {
                    binarySignMarshal = new EUMarshal(signBinary);
                }

                // Reaching this point with a non-null string means the parse above succeeded, so
                // onTime holds the parsed value.
                if (onTimeString != null)
                {
                    onTimeMarshal = new EUMarshal(onTime);
                }

                // Boolean flags reach the native side as 1 or 0; for example, offline true and
                // noCRL false become 1 and 0.
                int errorCode = EUVerifyDataOnTimeEx(
                    dataMarshal.DataPtr, dataMarshal.DataLength, signIndex,
                    signMarshal.DataPtr, binarySignMarshal.DataPtr, binarySignMarshal.DataLength,
                    onTimeMarshal.DataPtr, offline ? 1 : 0, noCRL ? 1 : 0,
                    signInfoBinaryMarshal.DataPtr);

                // A native error code is returned unchanged. The finally block still runs and
                // releases the sign-info buffer through _FreeSignInfo.
                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // When signInfoPtr is set, ownership of the native buffer passes to the returned
                // EU_SIGN_INFO. Clearing the local keeps the finally block from freeing memory the
                // caller still uses; otherwise the buffer is freed below.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                // An EUSignCPException keeps its own error code.
                return e.errorCode;
            }
            catch (Exception)
            {
                // Any other exception is reported as EU_ERROR_UNKNOWN.
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // The null checks cover an exception thrown part-way through the allocations, when
                // later marshals were never created.
                if (dataMarshal != null)
                    dataMarshal.Dispose();
                if (signMarshal != null)
                    signMarshal.Dispose();
                if (binarySignMarshal != null)
                    binarySignMarshal.Dispose();
                if (onTimeMarshal != null)
                    onTimeMarshal.Dispose();
                // The sign-info buffer is released through _FreeSignInfo, not Dispose. It is
                // non-null here on every path except a completed handover to signInfo.
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }
            return EU_ERROR_NONE;
        }


        /** Проверка данных и подписи с дополнительными параметрами
            для проверки подписи, общий случай
          \param[in] dataString УНИКОД строка с данными в UTF-16LE кодировке, которые подписаны (NULL - данные подписаны в бинарном виде)
          \param[in] dataBinary Данные, которые подписаны в бинарном виде (NULL - данные подписаны в виде УНИКОД строки)
          Длина данных ограничена сверху значением EU_MAX_DATA_LENGTH
          \param[in] signIndex Индекс проверяемой подписи
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
          \param[in] signString УНИКОД строка с формируемой подписью в формате Base64 (NULL - подпись расположена
            в бинарном виде в параметре signBinary)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] signBinary Подпись, которая сформирована в бинарном виде (NULL - подпись расположена
            в формате Base64 в параметре signString)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OCSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статуса сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \param[in] signerCert Сертификат, относительно которого будет проверяться подпись
          \param[in] noSignerCertCheck Признак того, что сертификат подписи относительно
            которого будет проверяться подпись(параметр signerCert), не будет проверяться
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataWithParams(
                string dataString,
                byte[] dataBinary,
                int signIndex,
                string signString,
                byte[] signBinary,
                string onTimeString,
                bool offline,
                bool noCRL,
                byte[] signerCert,
                bool noSignerCertCheck,
                out EU_SIGN_INFO signInfo)
        {
            // Same flow as _VerifyDataOnTimeEx, plus a signer certificate. The signature is
            // checked against signerCert when one is given, and noSignerCertCheck is forwarded as
            // 1 or 0.
            EUMarshal dataMarshal = null;
            EUMarshal signMarshal = null;
            EUMarshal binarySignMarshal = null;
            EUMarshal onTimeMarshal = null;
            EUMarshal signerCertMarshal = null;
            // Needed for definite assignment, because the short-circuited parse below may never
            // assign onTime.
            SYSTEMTIME onTime = new SYSTEMTIME();
            EUMarshal signInfoBinaryMarshal = null;

            // Assigned before the first return, so the out parameter holds an empty record on
            // every failure.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            // Parsing happens before any allocation, so a bad time string returns
            // EU_ERROR_BAD_PARAMETER with nothing to free.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;   
            }
            try
            {
                // Placeholders give each optional argument a DataPtr and DataLength even when the
                // caller passes null.
                dataMarshal = new EUMarshal();
                signMarshal = new EUMarshal();
                binarySignMarshal = new EUMarshal();
                onTimeMarshal = new EUMarshal();
                signerCertMarshal = new EUMarshal();
                // Sign-info output buffer; only its first four bytes are zeroed before the call.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                // dataString takes precedence over dataBinary. With both null, the empty marshal
                // goes to the native call.
                if (dataString != null)
                {
                    dataMarshal = new EUMarshal(dataString, false);
                }
                else if (dataBinary != null)
                {
                    dataMarshal = new EUMarshal(dataBinary);
                }

                // signString takes precedence over signBinary, and only one of the two signature
                // slots is filled.
                if (signString != null)
                {
                    signMarshal = new EUMarshal(signString);
                }
                else if (signBinary != null)
                {
                    binarySignMarshal = new EUMarshal(signBinary);
                }

                if (onTimeString != null)
                {
                    onTimeMarshal = new EUMarshal(onTime);
                }

                // A null signerCert leaves the empty marshal in place, so the certificate pointer
                // and length come from that placeholder.
                if (signerCert != null)
                {
                    signerCertMarshal = new EUMarshal(signerCert);
                }

                // The flags offline, noCRL and noSignerCertCheck are each sent as 1 for true and 0
                // for false.
                int errorCode = EUVerifyDataWithParams(
                    dataMarshal.DataPtr, dataMarshal.DataLength, signIndex,
                    signMarshal.DataPtr, binarySignMarshal.DataPtr, binarySignMarshal.DataLength,
                    onTimeMarshal.DataPtr, offline ? 1 : 0, noCRL ? 1 : 0,
                    signerCertMarshal.DataPtr, signerCertMarshal.DataLength, noSignerCertCheck ? 1 : 0,
                    signInfoBinaryMarshal.DataPtr);

                // The native code is returned as is, and cleanup still happens in finally.
                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // If signInfoPtr is set, signInfo owns the buffer from here on, and the local is
                // cleared so finally skips _FreeSignInfo.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                // Marshalling failures that carry an error code return that code.
                return e.errorCode;
            }
            catch (Exception)
            {
                // Anything else is reduced to EU_ERROR_UNKNOWN.
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Each check guards against a marshal that was never created because an earlier
                // constructor threw.
                if (dataMarshal != null)
                    dataMarshal.Dispose();
                if (signMarshal != null)
                    signMarshal.Dispose();
                if (binarySignMarshal != null)
                    binarySignMarshal.Dispose();
                if (onTimeMarshal != null)
                    onTimeMarshal.Dispose();
                if (signerCertMarshal != null)
                    signerCertMarshal.Dispose();
                // Reached with a non-null buffer on errors, on exceptions, and when signInfo did
                // not take the pointer.
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }
            return EU_ERROR_NONE;
        }

        /** Продолжить подпись данных
          \param[in] dataString УНИКОД строка с данными в UTF-16LE кодировке, которые подписываются (NULL - данные заданы в бинарном виде)
          \param[in] dataBinary Данные, которые подписываются в бинарном виде (NULL - данные заданы в виде УНИКОД строки)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _SignDataContinue(
                string dataString,
                byte[] dataBinary)
        {
            // Feeds one more portion of data to a signing operation that the native library keeps
            // open between calls. This wrapper holds no state of its own, so call order is checked
            // only on the native side.
            EUMarshal dataMarshel = null;

            try
            {
                // With both inputs null, this empty marshal is what the native call receives.
                dataMarshel = new EUMarshal();

                // The string form is used when both are given.
                if (dataString != null)
                {
                    dataMarshel = new EUMarshal(dataString, false);
                }
                else if (dataBinary != null)
                {
                    dataMarshel = new EUMarshal(dataBinary);
                }


                // The native result is passed through, and the marshal is disposed in finally
                // either way.
                int errorCode = EUSignDataContinue(dataMarshel.DataPtr,
                    dataMarshel.DataLength);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;
            }
            catch (EUSignCPException e)
            {
                // The exception's own code is returned.
                return e.errorCode;
            }
            catch (Exception)
            {
                // Other exceptions become EU_ERROR_UNKNOWN.
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (dataMarshel != null)
                    dataMarshel.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /** Завершить формирование подписи
          \param[out] signString УНИКОД строка с сформированной подписью в формате Base64 (передать NULL - подпись сформирована
            в бинарном виде и расположена в параметре signBinary)
          \param[out] signBinary Подпись, которая сформирована в бинарном виде
            (передать NULL - подпись расположена в формате Base64 в параметре signString)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _SignDataEnd(
                 ref string signString,
                 ref byte[] signBinary)
        {
            // Finishes the native signing operation. The caller picks the output form by passing a
            // non-null signString or signBinary. Their contents are ignored and, on success,
            // replaced with the result.
            EUMarshal signMarshel = null;
            EUMarshal binarySignMarshel = null;

            try
            {
                signMarshel = new EUMarshal();
                binarySignMarshel = new EUMarshal();

                // A non-null signString selects Base64 output even if signBinary is also set. With
                // both null, only empty marshals are passed and both ref parameters come back
                // null.
                if (signString != null)
                {
                    signMarshel = new EUMarshal(false);
                }
                else if (signBinary != null)
                {
                    binarySignMarshel = new EUMarshal(true);
                }


                // The binary output length goes by pointer (BinaryDataLengthPtr), unlike inputs,
                // which pass DataLength by value.
                int errorCode = EUSignDataEnd(
                    signMarshel.DataPtr,
                    binarySignMarshel.DataPtr, binarySignMarshel.BinaryDataLengthPtr);

                // On a native error, the ref parameters are left as the caller passed them.
                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // This repeats the selection test above, so the marshal read here is always the
                // one prepared for output.
                if (signString != null)
                {
                    signString = signMarshel.GetStringData();
                }
                else if (signBinary != null)
                {
                    signBinary = binarySignMarshel.GetBinaryData();
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Disposed only after GetStringData or GetBinaryData has produced the result.
                if (signMarshel != null)
                    signMarshel.Dispose();
                if (binarySignMarshel != null)
                    binarySignMarshel.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /** Начать проверку подписи данных
          \param[in] signString УНИКОД строка с формируемой подписью в формате Base64 (передать NULL - подпись расположена
            в бинарном виде в параметре signBinary)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] signBinary Подпись, которая сформирована в бинарном виде
            (передать NULL - подпись расположена в формате Base64 в параметре signString)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataBegin(
                string signString,
                byte[] signBinary)
        {
            // Opens a native verification operation for the given signature. Data follows through
            // _VerifyDataContinue, and the sign info comes only from _VerifyDataEnd.
            EUMarshal signMarshel = null;
            EUMarshal binarySignMarshel = null;

            try
            {
                // Placeholders let a null signString or signBinary still supply DataPtr and
                // DataLength.
                signMarshel = new EUMarshal();
                binarySignMarshel = new EUMarshal();

                // signString wins when both forms are given.
                if (signString != null)
                {
                    signMarshel = new EUMarshal(signString);
                }
                else if (signBinary != null)
                {
                    binarySignMarshel = new EUMarshal(signBinary);
                }

                // The Base64 signature is passed as a pointer alone, and the binary one with its
                // length.
                int errorCode = EUVerifyDataBegin(
                    signMarshel.DataPtr,
                    binarySignMarshel.DataPtr, binarySignMarshel.DataLength);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (signMarshel != null)
                    signMarshel.Dispose();
                if (binarySignMarshel != null)
                    binarySignMarshel.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /** Начать проверку подписи данных
          \param[in] signIndex Индекс проверяемой подписи
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
          \param[in] signString УНИКОД строка с формируемой подписью в формате Base64 (передать NULL - подпись расположена
            в бинарном виде в параметре signBinary)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] signBinary Подпись, которая сформирована в бинарном виде
            (передать NULL - подпись расположена в формате Base64 в параметре signString)
          Длина подписи ограничена сверху значением EU_MAX_SIGN_LENGTH
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OСSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статусов сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataOnTimeBeginEx(
                int signIndex,
                string signString,
                byte[] signBinary,
                string onTimeString,
                bool offline,
                bool noCRL)
        {
            // Like _VerifyDataBegin, but it also fixes the signature index, the check time and the
            // offline and noCRL flags for the whole operation.
            EUMarshal signMarshel = null;
            EUMarshal binarySignMarshel = null;
            EUMarshal onTimeMarshel = null;
            // Needed for definite assignment, since onTime is named below even when no parse ran.
            SYSTEMTIME onTime = new SYSTEMTIME();

            // A bad time string returns before anything is allocated.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;   
            }
            try
            {
                // Placeholders for the optional signature forms and the optional time.
                signMarshel = new EUMarshal();
                binarySignMarshel = new EUMarshal();
                onTimeMarshel = new EUMarshal();

                // signString takes precedence over signBinary.
                if (signString != null)
                {
                    signMarshel = new EUMarshal(signString);
                }
                else if (signBinary != null)
                {
                    binarySignMarshel = new EUMarshal(signBinary);
                }

                // With a null onTimeString, the empty marshal is passed, meaning no check time.
                if (onTimeString != null)
                {
                    onTimeMarshel = new EUMarshal(onTime);
                }

                // offline and noCRL are sent as 1 or 0.
                int errorCode = EUVerifyDataOnTimeBeginEx(
                    signIndex,
                    signMarshel.DataPtr,
                    binarySignMarshel.DataPtr, binarySignMarshel.DataLength,
                    onTimeMarshel.DataPtr,
                    offline ? 1 : 0, noCRL ? 1 : 0);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (signMarshel != null)
                    signMarshel.Dispose();
                if (binarySignMarshel != null)
                    binarySignMarshel.Dispose();
                if (onTimeMarshel != null)
                    onTimeMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Продолжить проверку подписи данных
          \param[in] dataString УНИКОД строка с данными в UTF-16LE кодировке, которые подписаны (NULL - данные подписаны в бинарном виде)
          \param[in] dataBinary Данные, которые подписаны в бинарном виде (NULL - данные подписаны в виде УНИКОД строки)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataContinue(
                string dataString,
                byte[] dataBinary)
        {
            // Feeds data into the open verification. The rules match the signing side: the string
            // form comes first, and the empty marshal is used when both inputs are null.
            EUMarshal dataMarshel = null;

            try
            {
                dataMarshel = new EUMarshal();

                if (dataString != null)
                {
                    dataMarshel = new EUMarshal(dataString, false);
                }
                else if (dataBinary != null)
                {
                    dataMarshel = new EUMarshal(dataBinary);
                }

                // The native result is returned directly.
                int errorCode = EUVerifyDataContinue(dataMarshel.DataPtr,
                    dataMarshel.DataLength);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (dataMarshel != null)
                    dataMarshel.Dispose();
            }
            return EU_ERROR_NONE;
        }

        /** Завершить проверку подписи данных
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataEnd(out EU_SIGN_INFO signInfo)
        {
            // Closes the native verification and returns its sign info. The only buffer here is
            // the 164-byte sign-info block.
            EUMarshal signInfoBinaryMarshal = null;

            // The out value is set before any return, so failures yield an empty record.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try
            {
                // Only the first 32-bit field is cleared before the native call.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                int errorCode = EUVerifyDataEnd(signInfoBinaryMarshal.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // When signInfoPtr is set, the buffer now belongs to signInfo, and clearing the
                // local keeps finally from freeing it.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Freed on native errors, on exceptions, and when no pointer was handed over.
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }

            return EU_ERROR_NONE;
        }

        /** Подписать файл
          \param[in] fileName Имя файла для которого формируется подпись
          \param[in] fileNameWithSign Имя файла, в который записывается подпись
          \param[in] externalSign Признак того, что формируется внешняя подпись
            (файл с подписью не будет содержать данных)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _SignFile(
                string fileName,
                string fileNameWithSign,
                bool externalSign)
        {
            // Signs a file on disk. Unlike the data methods, there is no empty-marshal fallback,
            // so a null name goes to the EUMarshal(string) constructor as is.
            EUMarshal fileNameMarshal = null;
            EUMarshal fileNameWithSignMarshal = null;

            try
            {
                fileNameMarshal = new EUMarshal(fileName);
                fileNameWithSignMarshal = new EUMarshal(fileNameWithSign);

                // externalSign true is sent as 1.
                int errorCode = EUSignFile(fileNameMarshal.DataPtr,
                    fileNameWithSignMarshal.DataPtr, externalSign ? 1 : 0);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // The null checks cover a throw from the second constructor, when only the first
                // marshal exists.
                if (fileNameMarshal != null)
                    fileNameMarshal.Dispose();
                if (fileNameWithSignMarshal != null)
                    fileNameWithSignMarshal.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Проверить подпись файла
          \param[in] fileNameWithSign Имя файла, в котором есть подпись
          \param[in] fileName Имя файла с данными
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyFile(
                string fileNameWithSign,
                string fileName,
                out EU_SIGN_INFO signInfo)
        {
            // Verifies a signed file against its data file and returns the sign info. No index,
            // time or offline options apply here.
            EUMarshal fileNameWithSignMarshal = null;
            EUMarshal fileNameMarshal = null;
            EUMarshal signInfoBinaryMarshal = null;

            // The out parameter is set before any return.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try
            {
                fileNameWithSignMarshal = new EUMarshal(fileNameWithSign);
                fileNameMarshal = new EUMarshal(fileName);
                // Sign-info buffer, with its first four bytes zeroed.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                int errorCode = EUVerifyFile(
                    fileNameWithSignMarshal.DataPtr, fileNameMarshal.DataPtr,
                    signInfoBinaryMarshal.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // If signInfoPtr is set, signInfo takes the buffer and finally skips
                // _FreeSignInfo.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                // Each marshal may be null if an earlier constructor threw.
                if (fileNameWithSignMarshal != null)
                    fileNameWithSignMarshal.Dispose();
                if (fileNameMarshal != null)
                    fileNameMarshal.Dispose();
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }

            return EU_ERROR_NONE;
        }

        /** Проверить подпись файла
          \param[in] signIndex Индекс проверяемой подписи
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
          \param[in] fileNameWithSign УНИКОД строка с именем файла, в котором есть подпись
          \param[in] fileName УНИКОД строка с именем файла с данными
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OCSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статуса сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyFileOnTimeEx(
                int signIndex,
                string fileNameWithSign,
                string fileName,
                string onTimeString,
                bool offline,
                bool noCRL,
                out EU_SIGN_INFO signInfo)
        {
            // File variant with a signature index, a check time and the offline and noCRL flags.
            EUMarshal fileNameWithSignMarshal = null;
            EUMarshal fileNameMarshal = null;
            EUMarshal onTimeMarshal = null;
            // Needed for definite assignment across the skipped parse.
            SYSTEMTIME onTime = new SYSTEMTIME();
            EUMarshal signInfoBinaryMarshal = null;

            // Empty out value for every early return.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            // Invalid time text returns before any marshal is created.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;   
            }
            try
            {
                fileNameWithSignMarshal = new EUMarshal(fileNameWithSign);
                fileNameMarshal = new EUMarshal(fileName);
                // Only the time is optional here. This empty marshal stands for "no time" when
                // onTimeString is null.
                onTimeMarshal = new EUMarshal();
                // Sign-info output buffer; only bytes 0 to 3 are set here.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                if (onTimeString != null)
                {
                    onTimeMarshal = new EUMarshal(onTime);
                }

                // Flags are sent as 1 or 0.
                int errorCode = EUVerifyFileOnTimeEx(
                    signIndex,
                    fileNameWithSignMarshal.DataPtr, fileNameMarshal.DataPtr,
                    onTimeMarshal.DataPtr, offline ? 1 : 0, noCRL ? 1 : 0,
                    signInfoBinaryMarshal.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // The buffer passes to signInfo when signInfoPtr is set; otherwise finally
                // releases it.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (fileNameWithSignMarshal != null)
                    fileNameWithSignMarshal.Dispose();
                if (fileNameMarshal != null)
                    fileNameMarshal.Dispose();
                if (onTimeMarshal != null)
                    onTimeMarshal.Dispose();
                // Released through _FreeSignInfo, matching the other sign-info buffers.
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }

            return EU_ERROR_NONE;
        }
        /** Подписать данные с внутренней подписью
          \param[in] appendCert Признак того, что сертификат будет внедрен в подпись
          \param[in] dataString УНИКОД строка с данными в UTF-16LE кодировке, которые подписываются (NULL - данные заданы в бинарном виде)
          \param[in] dataBinary Данные, которые подписываются в бинарном виде (NULL - данные заданы в виде УНИКОД строки)
          \param[out] signedDataString УНИКОД строка с подписанными данными в формате Base64 (передать NULL - данные
            записаны в бинарном виде в параметре signedDataBinary)
          \param[out] signedDataBinary Подписанные данные (передать NULL - данные расположены
            в виде УНИКОД строки в параметре signedDataString)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _SignDataInternal(
                bool appendCert,
                string dataString,
                byte[] dataBinary,
                ref string signedDataString,
                ref byte[] signedDataBinary)
        {
            // Produces signed data with the data embedded, and appendCert true (sent as 1) adds
            // the certificate. The output form is chosen as in _SignDataEnd, by which ref argument
            // is non-null.
            EUMarshal dataMarshel = null;
            EUMarshal signedDataMarshel = null;
            EUMarshal binarySignedDataMarshel = null;

            try
            {
                // Placeholders cover null inputs and an unrequested output form.
                dataMarshel = new EUMarshal();
                signedDataMarshel = new EUMarshal();
                binarySignedDataMarshel = new EUMarshal();

                // dataString wins over dataBinary.
                if (dataString != null)
                {
                    dataMarshel = new EUMarshal(dataString, false);
                }
                else if (dataBinary != null)
                {
                    dataMarshel = new EUMarshal(dataBinary);
                }

                // Only non-nullness matters here. A non-null signedDataString selects Base64
                // output, and its content is ignored.
                if (signedDataString != null)
                {
                    signedDataMarshel = new EUMarshal(false);
                }
                else if (signedDataBinary != null)
                {
                    binarySignedDataMarshel = new EUMarshal(true);
                }

                // Inputs go with DataLength, and the binary output with a length pointer.
                int errorCode = EUSignDataInternal(
                    appendCert ? 1 : 0,
                    dataMarshel.DataPtr, dataMarshel.DataLength,
                    signedDataMarshel.DataPtr,
                    binarySignedDataMarshel.DataPtr, binarySignedDataMarshel.BinaryDataLengthPtr);

                // On error, both ref parameters are left unchanged.
                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // The same test as above, so the filled marshal is the one read.
                if (signedDataString != null)
                {
                    signedDataString = signedDataMarshel.GetStringData();
                }
                else if (signedDataBinary != null)
                {
                    signedDataBinary = binarySignedDataMarshel.GetBinaryData();
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (dataMarshel != null)
                    dataMarshel.Dispose();
                if (signedDataMarshel != null)
                    signedDataMarshel.Dispose();
                if (binarySignedDataMarshel != null)
                    binarySignedDataMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Проверить данные с внутренней подписью
          \param[in] signedDataString УНИКОД строка с подписанными данными в формате Base64 (передать NULL - данные записаны
            в бинарном виде в параметре signedDataBinary)
          \param[in] signedDataBinary Подписанные данные (передать NULL - данные расположены в виде УНИКОД строки
            в параметре signedDataString)
          \param[out] data Проверенные данные
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyDataInternal(
                string signedDataString,
                byte[] signedDataBinary,
                out byte[] data,
                out EU_SIGN_INFO signInfo)
        {
            // Checks data with an embedded signature and returns both the extracted data and the
            // sign info.
            EUMarshal signedDataMarshel = null;
            EUMarshal binarySignedDataMarshel = null;
            EUMarshal dataMarshel = null;
            EUMarshal signInfoBinaryMarshal = null;

            // Both out parameters get empty values first, so every failure path leaves data null
            // and signInfo unfilled.
            data = null;
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try
            {
                signedDataMarshel = new EUMarshal();
                binarySignedDataMarshel = new EUMarshal();
                // The extracted data always comes back in binary form, so this marshal is an
                // output buffer from the start rather than a placeholder.
                dataMarshel = new EUMarshal(true);
                // Sign-info output buffer with its first four bytes cleared.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                // signedDataString takes precedence over signedDataBinary.
                if (signedDataString != null)
                {
                    signedDataMarshel = new EUMarshal(signedDataString);
                }
                else if (signedDataBinary != null)
                {
                    binarySignedDataMarshel = new EUMarshal(signedDataBinary);
                }

                // The data output uses a pointer plus a length pointer; the sign info uses its own
                // buffer.
                int errorCode = EUVerifyDataInternal(
                    signedDataMarshel.DataPtr,
                    binarySignedDataMarshel.DataPtr, binarySignedDataMarshel.DataLength,
                    dataMarshel.DataPtr, dataMarshel.BinaryDataLengthPtr,
                    signInfoBinaryMarshal.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // signInfo takes the buffer before the data is read. An exception from
                // GetBinaryData would then return an error code while the buffer stays with
                // signInfo, since finally no longer frees it.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }

                // data is set only here, so any earlier return leaves it null.
                data = dataMarshel.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (signedDataMarshel != null)
                    signedDataMarshel.Dispose();
                if (binarySignedDataMarshel != null)
                    binarySignedDataMarshel.Dispose();
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
                // Disposed after the result has been taken from it.
                if (dataMarshel != null)
                    dataMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Проверить данные с внутренней подписью
          \param[in] signIndex Индекс проверяемой подписи
          \param[in] signedDataString УНИКОД строка с подписанными данными в формате Base64 (передать NULL - данные записаны
            в бинарном виде в параметре signedDataBinary)
          \param[in] signedDataBinary Подписанные данные (передать NULL - данные расположены в виде УНИКОД строки
            в параметре signedDataString)
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OСSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статусов сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \param[out] data Проверенные данные
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
        */
        private static int _VerifyDataInternalOnTimeEx(
                int signIndex,
                string signedDataString,
                byte[] signedDataBinary,
                string onTimeString,
                bool offline,
                bool noCRL,
                out byte[] data,
                out EU_SIGN_INFO signInfo)
        {
            // Internal-signature check with a signature index, a check time and the offline and
            // noCRL flags. It returns the extracted data and the sign info.
            EUMarshal signedDataMarshel = null;
            EUMarshal binarySignedDataMarshel = null;
            EUMarshal onTimeMarshel = null;
            // Needed for definite assignment, because the parse may not run.
            SYSTEMTIME onTime = new SYSTEMTIME();
            EUMarshal dataMarshel = null;
            EUMarshal signInfoBinaryMarshel = null;

            // Empty out values for all early returns.
            data = null;
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            // Time parsing fails fast, before any buffer exists.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;
            }

            try
            {
                // Placeholders for the optional input forms and the optional time.
                signedDataMarshel = new EUMarshal();
                binarySignedDataMarshel = new EUMarshal();
                onTimeMarshel = new EUMarshal();
                // This is the binary output for the extracted data, not a placeholder.
                dataMarshel = new EUMarshal(true);
                // Sign-info buffer; only the first four bytes are zeroed.
                signInfoBinaryMarshel = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshel.DataPtr, 0x00000000);

                // The Base64 input wins when both forms are given.
                if (signedDataString != null)
                {
                    signedDataMarshel = new EUMarshal(signedDataString);
                }
                else if (signedDataBinary != null)
                {
                    binarySignedDataMarshel = new EUMarshal(signedDataBinary);
                }

                // A null onTimeString leaves the empty marshal, so no check time is passed.
                if (onTimeString != null)
                {
                    onTimeMarshel = new EUMarshal(onTime);
                }

                // Flags are sent as 1 or 0, and the data length is reported through
                // BinaryDataLengthPtr.
                int errorCode = EUVerifyDataInternalOnTimeEx(
                    signIndex,
                    signedDataMarshel.DataPtr,
                    binarySignedDataMarshel.DataPtr, binarySignedDataMarshel.DataLength,
                    onTimeMarshel.DataPtr, offline ? 1 : 0, noCRL ? 1 : 0,
                    dataMarshel.DataPtr, dataMarshel.BinaryDataLengthPtr,
                    signInfoBinaryMarshel.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // Ownership moves to signInfo before the data is read, so finally will not free
                // the buffer even if GetBinaryData throws.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshel);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshel = null;
                }

                // data stays null unless execution gets here.
                data = dataMarshel.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (signedDataMarshel != null)
                    signedDataMarshel.Dispose();
                if (binarySignedDataMarshel != null)
                    binarySignedDataMarshel.Dispose();
                if (onTimeMarshel != null)
                    onTimeMarshel.Dispose();
                if (signInfoBinaryMarshel != null)
                    _FreeSignInfo(signInfoBinaryMarshel);
                if (dataMarshel != null)
                    dataMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Проверить данные с внутренней подписью
            с дополнительными параметрами для проверки подписи
          \param[in] signIndex Индекс проверяемой подписи
          \param[in] signedDataString УНИКОД строка с подписанными данными в формате Base64
            (передать NULL - данные записаны в бинарном виде в параметре signedDataBinary)
          \param[in] signedDataBinary Подписанные данные
            (передать NULL - данные расположены в виде УНИКОД строки в параметре signedDataString)
          \param[in] onTimeString УНИКОД строка с локальным временем формата "HH:MM:SS DD.MM.YYYY"
            (NULL - время не задается)
          \param[in] offline Признак того, что проверка будет выполняться БЕЗ подключения
            к серверам CRL и OСSP для:
            - проверки статуса сертификатов;
            - проверки статуса сертификатов подписей форматов CM ES T/C/X-1 и CM ES
              T/C/X/XL для поиска и проверки цепочек сертификатов;
            - получения сертификата отправителя по индетификатору ключа центра
              сертификации и серийному номеру сертификата отправителя
          \param[in] noCRL Признак того, что проверка статусов сертификатов будет выполняться
            только с использованием протокола OCSP
            (если установлен параметр PARAM_USE_OCSP)
          \param[in] signerCert Сертификат, относительно которого будет проверяться подпись
          \param[in] noSignerCertCheck Признак того, что сертификат signerCert не будет проверяться
          \param[out] data Проверенные данные
          \param[out] signInfo Структура с информацией о проверенной подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
          \remarks signIndex может быть равен EU_ALL_SIGNS_INDEX.
            Это означает, что будут проверены все подписи
        */
        private static int _VerifyDataInternalWithParams(
                int signIndex,
                string signedDataString,
                byte[] signedDataBinary,
                string onTimeString,
                bool offline,
                bool noCRL,
                byte[] signerCert,
                bool noSignerCertCheck,
                out byte[] data,
                out EU_SIGN_INFO signInfo)
        {
            // Internal-signature check with an index, a time, offline and noCRL flags, and an
            // optional signer certificate.
            EUMarshal signedDataMarshel = null;
            EUMarshal binarySignedDataMarshel = null;
            EUMarshal onTimeMarshel = null;
            // Needed for definite assignment across the conditional parse.
            SYSTEMTIME onTime = new SYSTEMTIME();
            EUMarshal signerCertMarshal = null;
            EUMarshal dataMarshel = null;
            EUMarshal signInfoBinaryMarshel = null;

            // Out parameters get empty values before any return.
            data = null;
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            // A bad time string returns EU_ERROR_BAD_PARAMETER with nothing allocated.
            if (onTimeString != null && !EUMarshal.StringToSystemTime(onTimeString, out onTime))
            {
                return EU_ERROR_BAD_PARAMETER;
            }

            try
            {
                // Placeholders for each optional input, so DataPtr and DataLength are always
                // available.
                signedDataMarshel = new EUMarshal();
                binarySignedDataMarshel = new EUMarshal();
                onTimeMarshel = new EUMarshal();
                signerCertMarshal = new EUMarshal();
                // Binary output buffer for the extracted data.
                dataMarshel = new EUMarshal(true);
                // Sign-info buffer; bytes 4 to 163 are not touched here.
                signInfoBinaryMarshel = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshel.DataPtr, 0x00000000);

                // signedDataString takes precedence.
                if (signedDataString != null)
                {
                    signedDataMarshel = new EUMarshal(signedDataString);
                }
                else if (signedDataBinary != null)
                {
                    binarySignedDataMarshel = new EUMarshal(signedDataBinary);
                }

                if (onTimeString != null)
                {
                    onTimeMarshel = new EUMarshal(onTime);
                }

                // With no signerCert, the placeholder's pointer and length are passed.
                if (signerCert != null)
                {
                    signerCertMarshal = new EUMarshal(signerCert);
                }

                // All three flags are sent as 1 or 0.
                int errorCode = EUVerifyDataInternalWithParams(
                    signIndex,
                    signedDataMarshel.DataPtr,
                    binarySignedDataMarshel.DataPtr, binarySignedDataMarshel.DataLength,
                    onTimeMarshel.DataPtr, offline ? 1 : 0, noCRL ? 1 : 0,
                    signerCertMarshal.DataPtr, signerCertMarshal.DataLength, noSignerCertCheck ? 1 : 0,
                    dataMarshel.DataPtr, dataMarshel.BinaryDataLengthPtr,
                    signInfoBinaryMarshel.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // signInfo takes the buffer when signInfoPtr is set, before the data is read.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshel);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshel = null;
                }

                // Set only on success; otherwise data remains null.
                data = dataMarshel.GetBinaryData();
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (signedDataMarshel != null)
                    signedDataMarshel.Dispose();
                if (binarySignedDataMarshel != null)
                    binarySignedDataMarshel.Dispose();
                if (onTimeMarshel != null)
                    onTimeMarshel.Dispose();
                if (signerCertMarshal != null)
                    signerCertMarshal.Dispose();
                if (signInfoBinaryMarshel != null)
                    _FreeSignInfo(signInfoBinaryMarshel);
                if (dataMarshel != null)
                    dataMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Подписать значение хэша
          \param[in] hashString УНИКОД строка со значением хэша в формате Base64 (передать NULL - хэш записаны
            в бинарном виде в параметре hashBinary)
          Длина хэша ограничена сверху значением EU_MAX_HASH_LENGTH
          \param[in] hashBinary Значение хэша (передать NULL - хэш расположен
            в виде УНИКОД строки в параметре hashString)
          Длина хэша ограничена сверху значением EU_MAX_HASH_LENGTH
          \param[out] signString УНИКОД строка с подписанным значением хэша в формате Base64
            (передать NULL - данные записаны в бинарном виде в параметре signBinary)
          \param[out] signBinary Подписанное значение хэша (передать NULL - данные расположены в виде УНИКОД строки
            в параметре signString)
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _SignHash(
                 string hashString,
                 byte[] hashBinary,
                 ref string signString,
                 ref byte[] signBinary)
        {
            // Signs a precomputed hash. The hash is an input in either form, and the signature
            // comes back in the form chosen by the non-null ref argument.
            EUMarshal hashMarshel = null;
            EUMarshal binaryHashMarshel = null;
            EUMarshal signMarshel = null;
            EUMarshal binarySignMarshel = null;

            try
            {
                // Placeholders for the unused hash form and the unrequested output form.
                hashMarshel = new EUMarshal();
                binaryHashMarshel = new EUMarshal();
                signMarshel = new EUMarshal();
                binarySignMarshel = new EUMarshal();

                // hashString wins over hashBinary, and the Base64 hash is passed as a pointer
                // without a length.
                if (hashString != null)
                {
                    hashMarshel = new EUMarshal(hashString);
                }
                else if (hashBinary != null)
                {
                    binaryHashMarshel = new EUMarshal(hashBinary);
                }

                // Only non-nullness is checked. signString selects Base64 output even if
                // signBinary is also set.
                if (signString != null)
                {
                    signMarshel = new EUMarshal(false);
                }
                else if (signBinary != null)
                {
                    binarySignMarshel = new EUMarshal(true);
                }

                // The binary hash goes with its length, and the binary signature with a length
                // pointer.
                int errorCode = EUSignHash(
                    hashMarshel.DataPtr,
                    binaryHashMarshel.DataPtr, binaryHashMarshel.DataLength,
                    signMarshel.DataPtr,
                    binarySignMarshel.DataPtr, binarySignMarshel.BinaryDataLengthPtr);

                // On a native error, the ref parameters keep the caller's values.
                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // The branch matches the output marshal prepared above.
                if (signString != null)
                {
                    signString = signMarshel.GetStringData();
                }
                else if (signBinary != null)
                {
                    signBinary = binarySignMarshel.GetBinaryData();
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (hashMarshel != null)
                    hashMarshel.Dispose();
                if (binaryHashMarshel != null)
                    binaryHashMarshel.Dispose();
                if (signMarshel != null)
                    signMarshel.Dispose();
                if (binarySignMarshel != null)
                    binarySignMarshel.Dispose();
            }

            return EU_ERROR_NONE;
        }

        /** Проверить значение хэша
          \param[in] hashString УНИКОД строка со значением хэша в формате Base64
            (передать NULL - хэш записаны в бинарном виде в параметре hashBinary)
          Длина хэша ограничена сверху значением EU_MAX_HASH_LENGTH
          \param[in] hashBinary Значение хэша
            (передать NULL - хэш расположен в виде УНИКОД строки в параметре hashString)
          Длина хэша ограничена сверху значением EU_MAX_HASH_LENGTH
          \param[in] signString УНИКОД строка с подписью в формате Base64
            (передать NULL - подпись записана в бинарном виде в параметре signBinary)
          \param[in] signBinary Подпись (передать NULL - подпись расположена в виде УНИКОД строки
            в параметре signString)
          \param[out] signInfo Структура с информацией о подписи
          \return Код ошибки
          \par Категория:
            Операции с подписями
        */
        private static int _VerifyHash(
                string hashString,
                byte[] hashBinary,
                string signString,
                byte[] signBinary,
                out EU_SIGN_INFO signInfo)
        {
            // Verifies a signature over a precomputed hash and returns the sign info.
            EUMarshal hashMarshel = null;
            EUMarshal binaryHashMarshel = null;
            EUMarshal signMarshel = null;
            EUMarshal binarySignMarshel = null;
            EUMarshal signInfoBinaryMarshal = null;

            // Empty out value for every failure path.
            signInfo = new EU_SIGN_INFO();
            signInfo.filled = false;
            signInfo.intSignInfo = IntPtr.Zero;

            try
            {
                // Placeholders let either input form be null.
                hashMarshel = new EUMarshal();
                binaryHashMarshel = new EUMarshal();
                signMarshel = new EUMarshal();
                binarySignMarshel = new EUMarshal();
                // Sign-info buffer; only its first 32-bit field is cleared.
                signInfoBinaryMarshal = new EUMarshal(164);
                Marshal.WriteInt32(signInfoBinaryMarshal.DataPtr, 0x00000000);

                // hashString takes precedence over hashBinary.
                if (hashString != null)
                {
                    hashMarshel = new EUMarshal(hashString);
                }
                else if (hashBinary != null)
                {
                    binaryHashMarshel = new EUMarshal(hashBinary);
                }

                // signString takes precedence over signBinary.
                if (signString != null)
                {
                    signMarshel = new EUMarshal(signString);
                }
                else if (signBinary != null)
                {
                    binarySignMarshel = new EUMarshal(signBinary);
                }

                int errorCode = EUVerifyHash(
                    hashMarshel.DataPtr,
                    binaryHashMarshel.DataPtr, binaryHashMarshel.DataLength,
                    signMarshel.DataPtr,
                    binarySignMarshel.DataPtr, binarySignMarshel.DataLength,
                    signInfoBinaryMarshal.DataPtr);

                if (errorCode != EU_ERROR_NONE)
                    return errorCode;

                // When signInfoPtr is set, the buffer now belongs to signInfo and is not freed in
                // finally.
                signInfo = new EU_SIGN_INFO(signInfoBinaryMarshal);
                if (signInfo.signInfoPtr != null)
                {
                    signInfoBinaryMarshal = null;
                }
            }
            catch (EUSignCPException e)
            {
                return e.errorCode;
            }
            catch (Exception)
            {
                return EU_ERROR_UNKNOWN;
            }
            finally
            {
                if (hashMarshel != null)
                    hashMarshel.Dispose();
                if (binaryHashMarshel != null)
                    binaryHashMarshel.Dispose();
                if (signMarshel != null)
                    signMarshel.Dispose();
                if (binarySignMarshel != null)
                    binarySignMarshel.Dispose();
                // Released on errors, on exceptions, and when no pointer was handed over.
                if (signInfoBinaryMarshal != null)
                    _FreeSignInfo(signInfoBinaryMarshal);
            }

            return EU_ERROR_NONE;
        }
    }
}
