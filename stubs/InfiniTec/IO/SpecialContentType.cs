// Replacement for the outside InfiniTec helper library: marks content that needs special handling.
namespace InfiniTec.IO
{
    public enum SpecialContentType
    {
        None,
    }
}
