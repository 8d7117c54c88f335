/*
 * Key/value row that holds one system option as two strings.
 */
namespace Ixdenex.ZenbeRia.DbModels
{
    public class sys_option
    {
        public string opt_key { get; set; }
        public string opt_value { get; set; }
    }
}
