/*
 * Describes one property by name, type and description, each held as a string.
 */
namespace JALRERIX.BMData.Model
{
    public partial class PropertyModel
    {
        public string PropteryName { get; set; }
        public string PropteryType { get; set; }
        public string Description { get; set; }
    }
}
