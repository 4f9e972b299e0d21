/*
 * Pairs a settable name with a settable value of any type T.
 */
namespace PCR
{
    public interface IParameter<T>
    {
        string Name { get; set; }
        T Value { get; set; }
    }


}
