using UnityEngine;

// The weapon's trigger (held, and pressed this frame) and whether it is aimed.
public class WeaponScript : MonoBehaviour
{
	public bool Fire_Btn, Fire_Btn_down, aimed;
}
