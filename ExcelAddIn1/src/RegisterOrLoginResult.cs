/*
 * Result holder pairing a success flag with a message.
 */
namespace ExcelAddIn1
{
    public class RegisterOrLoginResult
    {
        public bool State { get; set; }
        public string Msg { get; set; }
    }
}
