// Stand-in for Google2u, a spreadsheet tool that ShopControllerScript only names in a using line.
namespace Google2u
{
    // A namespace exists for another assembly only through a type in it.
    internal static class Marker { }
}
