/*
 * Base undo action: Release does nothing, and Undo and Redo just return true until a subclass
 * overrides them.
 */
namespace BelraVex
{
    // <summary>
    // UE编辑器中的Undo动作接口
    // </summary>
    public class UEUndoAction
    {
        public virtual void Release()
        {
        }

        public virtual bool Undo()
        {
            return true;
        }

        public virtual bool Redo()
        {
            return true;
        }
    };
}
