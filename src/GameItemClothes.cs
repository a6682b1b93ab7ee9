using UnityEngine;
using UnityEngine.UI;
 
using Random = UnityEngine.Random;
using Game.Items;

/*
* This script is responsible of holding item data in Game Editor
*/
public class GameItemClothes : GameItemSkin
{
	[Tooltip("Check if item should not be visible inside vehicles")]
	public bool HideInVehicles;

	/// <summary>
	/// Space only adds inspector padding above this field and has no runtime effect.
	/// </summary>
	[Space(10)]
	public Material[] SkinMaterials;

	public Mesh SkinMesh;

	public GameItemAccessory[] RelatedAccesories;

	public bool HideByDefault;
}
