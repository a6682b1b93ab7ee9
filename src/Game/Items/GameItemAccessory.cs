/*
 * An empty component type, with no fields or methods.
 */
using UnityEngine;

namespace Game.Items
{
	public class GameItemAccessory : MonoBehaviour
	{
	}
}
