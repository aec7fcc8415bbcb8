/*
 * Tags a UI object with the skin it stands for; the skin toggle group reads this tag.
 */
using UnityEngine;

namespace Altevel
{
	public class GuiAmSkin : MonoBehaviour
	{
		public ESkinType SkinType;
	}
}
