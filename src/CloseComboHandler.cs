/*
 * Declares a parameterless void delegate type that combo implementations hold as a property.
 */
namespace ResponseUI
{
    public delegate void CloseComboHandler();
}
