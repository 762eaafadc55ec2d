using System;

namespace SolvoVik.Utilities.Template
{
    /// <summary>
    /// One inspector entry pairing an enum value with the item set for it.
    /// </summary>
    [Serializable]
    public class EnumObjectTemplate<TEnum, TItem>
    {
        public TEnum type;
        public TItem item;
    }
}
