namespace ExcelAddIn1.Api
{
    /// <summary>
    /// Answer of UrlManager.CheckAccountUrl, read by ExcelStore.CheckAccountRemote.
    /// </summary>
    public class CheckAccountResultModel
    {
        public bool CanUse { get; set; }

        public string Reason { get; set; }

        public string User2 { get; set; }
    }
}
