namespace NL.Web
{
    /// <summary>
    /// What a web function answered. The answer is key=value lines: ResultText is the whole text
    /// and Result is the value of its "result" line (Base64 text, see NWBase64).
    /// </summary>
    public class NWResult
    {
        public string Result;
        public string ResultText;

        public NWResult(string text)
        {
            ResultText = text ?? string.Empty;
            Result = new NLIni(ResultText, '\n')["result"].AsString;
        }
    }
}
