namespace ObmeNia.Service.Models
{
    /// <summary>
    /// A user's right on one function (ba_systemrights.power).
    /// </summary>
    public class power
    {
        public const string NoPower = "0";

        public power(func func, string value)
        {
            this.func = func;
            this.value = value;
        }

        public func func { get; set; }

        public string value { get; set; }
    }
}
