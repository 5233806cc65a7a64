using UnityEngine;

// Holds the weapon in hand: FPSMouseLook finds it by its tag, and AutoScript pulls its trigger.
public class WeaponManager : MonoBehaviour
{
	public WeaponScript SelectedWeapon;
}
