using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// An achievement as its listeners see it: its id, title and icon.
    /// </summary>
    public interface IAchievement
    {
        int GetID();

        string GetTitle();

        Sprite GetSprite();
    }
}
