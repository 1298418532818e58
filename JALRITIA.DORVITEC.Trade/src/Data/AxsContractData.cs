/*
 * Builds the URLs and local file paths for the contract service and runs its calls in the
 * background. Each call joins BaseUrl, a path constant and an escaped token, then hands the URL to
 * PostNoThrow, GetNoThrow or the download routine. These queue the blocking HttpClientUtils
 * request on the thread pool and return at once. The caller hears back only through onSuccess or
 * onError, both invoked on the worker thread. Downloads are saved under UserConfig.HOME in a
 * signed or unsigned folder per user, and GetSignedContractFile finds a signed file by the same
 * naming rule.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class AxsContractData
    {
        public enum AxsContractBizType
        {
            All = -1,
            TradeAgreement = 0,
            ContractAgreement = 1,
            CommonContractAGE = 2
        }

        /// <summary>
        /// Display labels keyed by the BizType enum's integer value as a string, so All is found
        /// under "-1" and TradeAgreement under "0".
        /// </summary>
        public static Dictionary<String, String> AxsContractBizTypeName = new Dictionary<String, String>
        {
            { ((int)AxsContractBizType.All).ToString(), "全部协议"},
            { ((int)AxsContractBizType.TradeAgreement).ToString(), "服务协议"},
            { ((int)AxsContractBizType.ContractAgreement).ToString(), "购销合同"},
            { ((int)AxsContractBizType.CommonContractAGE).ToString(), "通用购销合同"}
        };

        /// <summary>
        /// Display labels keyed by contract state codes given as strings, "0" to "5".
        /// </summary>
        public static Dictionary<String, String> AxsContractStateName = new Dictionary<String, String>
        {
            { "0", "未完成"},
            { "1", "已完成"},
            { "2", "已拒绝"},
            { "3", "正在签署"},
            { "4", "锁定待签"},
            { "5", "已过期"}
        };

        /// <summary>
        /// The {0} placeholder takes the user id. The result is appended to UserConfig.HOME before
        /// formatting, giving one folder per user.
        /// </summary>
        private const String CONTRACT_HOME_UNSIGN = "data/{0}/AxsContracts/unsigned";
        private const String CONTRACT_HOME_SIGNED = "data/{0}/AxsContracts/signed";

        /// <summary>
        /// Must be set before any URL method runs. It is joined to paths that begin with "/" and no
        /// separator is added, so it should not end with one.
        /// </summary>
        public static String BaseUrl { get; set; }
        public const String TRADE_AGREEMENT_GET_PATH = "/trade-agreement/anxin-contract";
        public const String CONTRACT_AGREEMENT_GET_PATH = "/system-contract/anxin-contract";
        /// <summary>
        /// {0} in this constant and the other "/anxin-contract/{0}" paths takes the contract
        /// number.
        /// </summary>
        public const String CONTRACT_DOWNLOAD_PATH = "/anxin-contract/{0}/download";
        public const String SMS_CHECK_CODE_SEND_PATH = "/anxin-contract/{0}/sign/sms-checkcode";
        public const String SIGN_CONTRACT_PATH = "/anxin-contract/{0}/sign";
        public const String GET_CONTRACTS_PATH = "/anxin-contracts";
        public const String COMMOM_CONTRACT_ARE_VIEW_PATH = "/view/template/{0}";

        /// <summary>
        /// The token is escaped with Uri.EscapeDataString because it goes straight into the query
        /// string.
        /// </summary>
        public static String TradeAgreementGetUrl(String token)
        {
            return BaseUrl + TRADE_AGREEMENT_GET_PATH + "?token=" + Uri.EscapeDataString(token);
        }
        /// <summary>
        /// Only builds the system-contract URL. GetContractAgreement is the method that sends the
        /// request.
        /// </summary>
        public static String CreateContractAgreement(String token)
        {
            return BaseUrl + CONTRACT_AGREEMENT_GET_PATH + "?token=" + Uri.EscapeDataString(token);
        }


        /// <summary>
        /// For example, contract "C1" and token "a b" give BaseUrl +
        /// "/anxin-contract/C1/download?token=a%20b".
        /// </summary>
        public static String ContractDownloadUrl(String contractNo, String token)
        {
            return BaseUrl + String.Format(CONTRACT_DOWNLOAD_PATH, contractNo) + "?token=" + Uri.EscapeDataString(token);
        }

        /// <summary>
        /// For example, HOME "h/" and user "u1" give "h/data/u1/AxsContracts/unsigned". HOME is
        /// joined without a separator, so it must supply its own trailing one.
        /// </summary>
        public static String GetContractsHomeUnsigned(String userId)
        {
            return String.Format(UserConfig.HOME + CONTRACT_HOME_UNSIGN, userId);
        }

        public static String GetContractsHomeSigned(String userId)
        {
            return String.Format(UserConfig.HOME + CONTRACT_HOME_SIGNED, userId);
        }

        /// <summary>
        /// Uses the same name, memberId_contractNo.pdf under the signed folder, that
        /// DownloadContract writes with signed set to true. An empty string means no such file
        /// exists on disk.
        /// </summary>
        public static String GetSignedContractFile(String userId, String memberId, String contractNo)
        {
            String signedContractFile = GetContractsHomeSigned(userId) + "/" + memberId + "_" + contractNo + ".pdf";
            if (File.Exists(signedContractFile))
            {
                return signedContractFile;
            }

            return String.Empty;
        }

        public static String GetSmsCheckCodeUrl(String contractNo, String token)
        {
            return BaseUrl + String.Format(SMS_CHECK_CODE_SEND_PATH, contractNo) + "?token=" + Uri.EscapeDataString(token);
        }
        public static String GetSignContractUrl(String contractNo, String token)
        {
            return BaseUrl + String.Format(SIGN_CONTRACT_PATH, contractNo) + "?token=" + Uri.EscapeDataString(token);
        }
        public static String GetCommonContractAgeUrl(String contractNo, String token)
        {
            return BaseUrl + String.Format(COMMOM_CONTRACT_ARE_VIEW_PATH, contractNo) + "?token=" + Uri.EscapeDataString(token);
        }

        public static String GetContractsUrl()
        {
            return BaseUrl + GET_CONTRACTS_PATH;
        }



        /// <summary>
        /// The request object is serialized as the JSON body. The reply is read into the common
        /// envelope, with the created contract as its data.
        /// </summary>
        public static void GetTradeAgreementContract(TradeAgreementContractRequest request, String token, Action<TradeAgreementContractResponse> onSuccess, Action<Exception> onError)
        {
            String url = TradeAgreementGetUrl(token);
            PostNoThrow<TradeAgreementContractResponse>(url, request, onSuccess, onError);
        }
        /// <summary>
        /// Posts to the system-contract endpoint but reads the same response type as
        /// GetTradeAgreementContract.
        /// </summary>
        public static void GetContractAgreement(CreateContractAggreementRequest request, String token, Action<TradeAgreementContractResponse> onSuccess, Action<Exception> onError)
        {
            String url = CreateContractAgreement(token);
            PostNoThrow<TradeAgreementContractResponse>(url, request, onSuccess, onError);
        }

        public static void SendSmsCheckCode(String contractNo, String token, Action<RestResponse<Object>> onSuccess, Action<Exception> onError)
        {
            String url = GetSmsCheckCodeUrl(contractNo, token);
            // A null body makes DefaultJsonHttpRequestCallback skip writing any content, so the
            // POST is sent empty.
            PostNoThrow<RestResponse<Object>>(url, null, onSuccess, onError);
        }

        public static void SignContract(SignContractRequest request, String contractNo, String token, Action<RestResponse<Object>> onSuccess, Action<Exception> onError)
        {
            String url = GetSignContractUrl(contractNo, token);
            PostNoThrow<RestResponse<Object>>(url, request, onSuccess, onError);
        }

        /// <summary>
        /// Unlike the other calls, the token travels as an ordinary query parameter here, and
        /// QueryParameters.ToUrl escapes it along with the rest. start and limit are sent as
        /// decimal strings and select the page window.
        /// </summary>
        public static void QueryContracts(String memberId, String bizType, String contractId, String startDate, String endDate,
            int start, int limit, String token, Action<RestResponse<PageResult<AxsContractInfo>>> onSuccess, Action<Exception> onError)
        {
            Trade.Http.QueryParameters queryParameters = Trade.Http.QueryParameters.GetInstance()
                .Add("memberId", memberId).Add("bizType", bizType).Add("contractId", contractId)
                .Add("startDate", startDate).Add("endDate", endDate).Add("start", start.ToString())
                .Add("limit", limit.ToString()).Add("token", token);
            String url = GetContractsUrl();
            GetNoThrow<RestResponse<PageResult<AxsContractInfo>>>(url, queryParameters, onSuccess, onError);
        }

        public static void DownloadContract(DownloadContactRequest downloadRequest, Boolean signed, String token, Action<String> onSuccess, Action<Exception> onError)
        {
            // The URL is built on the calling thread. All network and file work happens later on a
            // thread-pool thread.
            String downUrl = ContractDownloadUrl(downloadRequest.ContractNo, token);

            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    // Calls the delegate overload of Execute. The empty request action sends a
                    // plain GET, and the response lambda does all the saving.
                    Http.HttpClientUtils.Execute<String>(downUrl, Http.HttpMethod.GET,
                    (HttpWebRequest request) => { },
                    (httpResponse) =>
                    {
                        Stream stream = httpResponse.GetResponseStream();
                        String contractsHome = String.Empty;
                        // The signed flag only picks the folder. Both folders use the same file
                        // name.
                        if (signed)
                        {
                            contractsHome = GetContractsHomeSigned(downloadRequest.UserId);
                        }
                        else
                        {
                            contractsHome = GetContractsHomeUnsigned(downloadRequest.UserId);
                        }

                        String targetSave = contractsHome + "/" + downloadRequest.MemberId + "_" + downloadRequest.ContractNo + ".pdf";
                        FileInfo fileInfo = new FileInfo(targetSave);

                        // The user's contract folder may not exist yet on a first download.
                        if (!fileInfo.Directory.Exists)
                        {
                            fileInfo.Directory.Create();
                        }

                        // An old copy is deleted first because File.Move fails when the target
                        // already exists.
                        if (fileInfo.Exists)
                        {
                            fileInfo.Delete();
                        }

                        // The body is written to a ".tmp" file and renamed afterwards, so the
                        // final .pdf name appears only once the whole stream has been copied.
                        // FileMode.Create truncates any temp file left behind earlier.
                        using (Stream fileStream = new FileStream(targetSave + ".tmp", FileMode.Create,
                                FileAccess.ReadWrite, FileShare.Read))
                        {
                            // Copies the body in 1024-byte chunks until Read returns 0 at the end
                            // of the stream.
                            byte[] buffer = new byte[1024];
                            Int32 readSize;
                            while ((readSize = stream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fileStream.Write(buffer, 0, readSize);
                            }
                        }

                        File.Move(targetSave + ".tmp", targetSave);
                        stream.Close();
                        // onSuccess receives the full path of the saved .pdf.
                        onSuccess.Invoke(targetSave);

                        // The Execute result is not used. The path is delivered only through
                        // onSuccess.
                        return null;

                    });
                }
                catch (Exception ex)
                {
                    // Catches any failure from the request, the file operations or onSuccess
                    // itself and reports it to onError on the worker thread.
                    onError.Invoke(ex);
                }
            });
        }

        #region 非阻塞式的调用接口
        /// <summary>
        /// Returns before the request is made. The blocking PostForObject runs on a pool thread.
        /// Network and JSON errors, and any exception thrown by onSuccess, all end up in onError
        /// rather than reaching the caller.
        /// </summary>
        public static void PostNoThrow<T>(String url, Object data, Action<T> onSuccess, Action<Exception> onError)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    T result = Http.HttpClientUtils.PostForObject<T>(url, data);
                    onSuccess.Invoke(result);
                }
                catch (Exception ex)
                {
                    onError.Invoke(ex);
                }
            });
        }

        public static void GetNoThrow<T>(String url, Http.QueryParameters queryParameters, Action<T> onSuccess, Action<Exception> onError)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    // Always appends "?". With no parameters, ToUrl returns an empty string and
                    // the URL ends in a bare "?".
                    T result = Http.HttpClientUtils.GetForObject<T>(url + "?" + queryParameters.ToUrl());
                    onSuccess.Invoke(result);
                }
                catch (Exception ex)
                {
                    onError.Invoke(ex);
                }
            });
        }
        #endregion


    }

    public enum AxsContractState
    {
        Undone = 0,
        Done = 1,
        Refused = 2,
        Signing = 3,
        Locked = 4,
        Expired = 9
    }

    /// <summary>
    /// The three values identify the contract to download and make up the local file path, userId
    /// for the folder and memberId_contractNo for the name.
    /// </summary>
    public class DownloadContactRequest
    {
        public String MemberId { get; set; }
        public String UserId { get; set; }
        public String ContractNo { get; set; }
    }

    public enum MemberType
    {
        Person = 1,
        Enterprise = 2
    }

    public enum RealNameState
    {
        None = 0,
        BankCtf = 1,
        Liveness = 2,
        All = 3
    }

    public class SignContractRequest
    {
        /// <summary>
        /// JsonProperty sets the lower-case camel names in the JSON. The lower-case classes below
        /// get the same names directly from their property names.
        /// </summary>
        [JsonProperty("memberId")]
        public String MemberId { get; set; }
        [JsonProperty("checkCode")]
        public String CheckCode { get; set; }
        [JsonProperty("authorizationTime")]
        public String AuthorizationTime { get; set; }
        [JsonProperty("location")]
        public String Location { get; set; }
    }

    public class TradeAgreementContractRequest
    {
        public string memberId { get; set; }
        public string authorizationTime { get; set; }
        public string location { get; set; }
    }

    public class CreateContractAggreementRequest
    {
        public String authorizationTime { get; set; }
        public String contractId { get; set; }
        public String location { get; set; }
        public String memberId { get; set; }
    }

    public class CreateAxsContract
    {
        public String contractName { get; set; }
        public String contractNo { get; set; }
        public String contractState { get; set; }
        public String contractTypeCode { get; set; }
        public String createTime { get; set; }
        public String expiredDate { get; set; }
        public AxsContractSignatory[] signatories { get; set; }
    }

    public class AxsContractSignatory
    {
        public String identNo { get; set; }
        public String idType { get; set; }
        public String signmentState { get; set; }
        public String signTime { get; set; }
        public String userName { get; set; }
    }

    /// <summary>
    /// Common reply envelope: a numeric code, a message, a success flag, a timestamp and a payload
    /// of type T.
    /// </summary>
    public class RestResponse<T>
    {
        public Int32 code { get; set; }
        public String msg { get; set; }
        public Boolean success { get; set; }
        public Int64 timestamp { get; set; }
        public T data { get; set; }
    }

    /// <summary>
    /// One page of results. start and limit match the query values, and total counts all matches,
    /// not just this page.
    /// </summary>
    public class PageResult<T>
    {
        public Int32 start { get; set; }
        public Int32 limit { get; set; }
        public Int32 total { get; set; }
        public List<T> result { get; set; }
    }

    public class AxsContractInfo
    {
        public String memberId { get; set; }
        public String bizType { get; set; }
        public String refId { get; set; }

        public String contractName { get; set; }
        public String contractNo { get; set; }
        public String contractState { get; set; }
        public String contractTypeCode { get; set; }
        public String createTime { get; set; }
        public String expiredDate { get; set; }

        public String extra1 { get; set; }
        public String extra2 { get; set; }
        public String extra3 { get; set; }
        public String extra4 { get; set; }
        public String extra5 { get; set; }
        public AxsContractSignatory[] signatories { get; set; }
    }

    /// <summary>
    /// Adds nothing to the envelope. It fixes the payload to CreateAxsContract for both agreement
    /// calls.
    /// </summary>
    public class TradeAgreementContractResponse : RestResponse<CreateAxsContract>
    {
    }
}
