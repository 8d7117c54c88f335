/*
 * Holds one result: an image command with its zkm code, item number and real item number.
 */
namespace ObmeNia.Service.Request
{
    public class dsctbar_result
    {
        public print_image_request.image_command image_command { get; set; }
        public string zkm_code { get; set; }
        public string item_no { get; set; }
        public string real_item_no { get; set; }
    }
}
