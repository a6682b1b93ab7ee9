/*
 * A component type with no members, used only by name.
 */
using UnityEngine;

namespace Game.Items
{
	public class GameItemSkin : MonoBehaviour
	{
	}
}
