// Stand-in for the Basic4ppc FormLib library: the program only declares a field of its type.
namespace FormLib
{
    public class FormLib
    {
    }
}
