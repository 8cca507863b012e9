/*
 * Keeps an owner's components in the order they were added. AddComponent creates one with this
 * object as its Owner, GetComponent finds one by type, UpdateComponents ticks only the enabled
 * ones, and OnDestroy tears them all down and empties the list.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// An engine object made of components: adds and finds them by type, updates the enabled
    /// ones and destroys them with itself.
    /// </summary>
    public class UEComponentOperation
    {
        protected List<UEBaseComponent> mListComponent = new List<UEBaseComponent>();

        public T AddComponent<T>() where T : UEBaseComponent, new()
        {
            T comp = new T();
            comp.Owner = this;
            mListComponent.Add(comp);
            return comp;
        }

        public T GetComponent<T>() where T : UEBaseComponent
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                // The cast also matches subclasses of T, so when two components fit, the one added
                // first is returned.
                T comp = mListComponent[i] as T;
                if (comp != null)
                {
                    return comp;
                }
            }
            return null;
        }

        protected void UpdateComponents()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                if (mListComponent[i].Enable)
                {
                    mListComponent[i].Update();
                }
            }
        }

        internal virtual void OnDestroy()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                mListComponent[i].OnDestroy();
            }
            // The list is cleared only after every component's OnDestroy has run, so later updates
            // and lookups find nothing.
            mListComponent.Clear();
        }
    }
}
