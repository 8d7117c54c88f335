/*
 * Holds an outcome flag, a message, result text and an arbitrary value for a response.
 */
namespace ObmeNia.Service.Request
{
    public class ResultInfo
    {
        public bool State { get; set; }

        public string Message { get; set; }

        public string Result { get; set; }

        public object Value { get; set; }
    }
}
