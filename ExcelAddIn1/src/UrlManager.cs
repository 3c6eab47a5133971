/*
 * Builds the server addresses the add-in uses for account, statistics, payment image and
 * main-framework endpoints, and posts JSON to them. Every URL property appends a fixed path to
 * BaseUrlPath, so the choice between the remote and local host is made in one place, once per
 * process. Post serializes any object with Json.NET, sends it through one shared HttpClient and
 * wraps the reply in ApiResultModel, so callers check IsSuccessCode instead of catching
 * exceptions.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using System.Threading.Tasks;

namespace ExcelAddIn1
{
    public class UrlManager
    {
        /// <summary>
        /// One client instance serves every Post call for the life of the process, so a setting
        /// changed on it affects all callers.
        /// </summary>
        public static HttpClient HttpClient { get; } = new HttpClient();

        /// <summary>
        /// Set at start-up only, from the environment variable EXCELSTORE_LOCALHOST ("1"); each URL
        /// below is built from BaseUrlPath, so this one flag moves every address to the local server.
        /// </summary>
        private static bool IsLocalHost { get; } = Environment.GetEnvironmentVariable("EXCELSTORE_LOCALHOST") == "1";


        /// <summary>
        /// Returns the host with no trailing slash, so each path appended below starts with '/'.
        /// The scheme also differs: HTTPS for the remote host, plain HTTP on localhost port 5000.
        /// </summary>
        public static string BaseUrlPath
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return "https://server.addinstore.example";
                }
                else
                {
                    return "http://localhost:5000";
                }
            }
        }

        public static string LogUrl
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/statistics/add";
                }
                else
                {
                    return BaseUrlPath + "/api/statistics/add";
                }
            }
        }

        public static string LoginUrl
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/account/login";
                }
                else
                {
                    return BaseUrlPath + "/api/account/login";
                }
            }
        }

        public static string RegisterUrl
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/account/Register";
                }
                else
                {
                    return BaseUrlPath + "/api/account/Register";
                }
            }
        }

        public static string PayUrl
        {
            get
            {
                if (IsLocalHost == false)
                {
                    // Points to a static image path rather than an /api endpoint.
                    return BaseUrlPath + "/image/892745513.png";
                }
                else
                {
                    return BaseUrlPath + "/image/892745513.png";
                }
            }
        }


        public static string CheckAccountUrl
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/account/CheckAccount";
                }
                else
                {
                    return BaseUrlPath + "/api/account/CheckAccount";
                }
            }
        }


        /// <summary>
        /// Posts obj as UTF-8 JSON and, on a 2xx reply, deserializes the body into T. A non-2xx
        /// reply falls through to the final return with IsSuccessCode false, ErrorMsg null and
        /// Value at its default, which lets callers tell a server refusal from a failure that
        /// threw.
        /// </summary>
        public static async Task<ApiResultModel<T>> Post<T>(string url, object obj)
        {
            var result = new ApiResultModel<T>();

            try
            {
                var httpMessage = await HttpClient.PostAsync(url, new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json"));
                if (httpMessage.IsSuccessStatusCode)
                {
                    var content = await httpMessage.Content.ReadAsStringAsync();
                    var responseEntity = JsonConvert.DeserializeObject<T>(content);
                    result.IsSuccessCode = true;
                    result.Value = responseEntity;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here, including network errors, a timeout, or JSON that does
                // not fit T. Its message is kept, so callers never see the exception thrown.
                result.IsSuccessCode = false;
                result.ErrorMsg = ex.Message;
                result.Value = default(T);
                return result;
            }


            // Reached only for a non-success status code; result is still in its initial state.
            return result;
        }

        //excel 主框架download地址
        public static string Url_ExcelMainFramework
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/ExcelMiniApp/DownLoadMainFramework";
                }
                else
                {
                    return BaseUrlPath + "/api/ExcelMiniApp/DownLoadMainFramework";
                }
            }
        }

        //excel 主框架check地址
        public static string Url_CheckExcelMainFramework
        {
            get
            {
                if (IsLocalHost == false)
                {
                    return BaseUrlPath + "/api/ExcelMiniApp/CheckupExcelMainFramework";
                }
                else
                {
                    return BaseUrlPath + "/api/ExcelMiniApp/CheckupExcelMainFramework";
                }
            }
        }


    }
}
