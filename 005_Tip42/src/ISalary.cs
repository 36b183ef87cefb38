/*
 * Generic pay contract; T appears only as a type argument, and no member uses it.
 */
namespace Tip42
{
    interface ISalary<T>
    {
        void Pay();
    }
}
