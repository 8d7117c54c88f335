namespace ObmeNia.Service.Models
{
    /// <summary>
    /// A right as the login answer sends it: function name and power.
    /// </summary>
    public class m_power
    {
        public string m { get; set; }

        public string power { get; set; }
    }
}
