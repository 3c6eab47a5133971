/*
 * Holds an API call's outcome: a success flag, the deserialized value, or an error message.
 */
namespace ExcelAddIn1
{
    public class ApiResultModel<T>
    {
        public bool IsSuccessCode { get; set; }

        public T Value { set; get; }

        public string ErrorMsg { set; get; }
    }
}
