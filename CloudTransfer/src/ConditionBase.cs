/*
 * Declares an abstract base class, hidden from COM, that can only be constructed by subclasses.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public abstract class ConditionBase
{
    protected ConditionBase()
    {
    }
}
