/*
 * Holds a branch's number, name and map position, with longitude and latitude kept as strings.
 */
namespace Ixdenex.MiddleWare.Models
{
    public class BranchCordinate
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
    }
}
