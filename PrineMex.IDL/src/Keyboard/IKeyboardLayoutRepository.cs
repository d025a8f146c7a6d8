using PrineMex.Domain.Keyboard;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Keyboard
{
    public interface IKeyboardLayoutRepository : IRepositoryBase<KeyboardLayout>
    {
    }
}
