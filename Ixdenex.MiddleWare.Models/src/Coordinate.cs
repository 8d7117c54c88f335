/*
 * Value-type longitude and latitude pair, both held as strings; assignment copies it.
 */
namespace Ixdenex.MiddleWare.Models
{
    public struct Coordinate
    {
        public string longitude { get; set; }
        public string latitude { get; set; }
    }
}
