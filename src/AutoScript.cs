/*
 * Each frame, casts a 1000-unit ray forward from this object and stores the hit object's name in
 * st_. If the hit object is tagged "Enemy" and the weapon manager has a selected weapon, that
 * weapon's Fire_Btn is held true and Fire_Btn_down pulses true at most once per 0.4 seconds. In
 * every other case, both flags are cleared.
 */
using UnityEngine;
[System.Serializable]
public class AutoScript : MonoBehaviour 
{
public WeaponManager weapon_;

public string st_="null";
	
public float single_fire;

public void Start () 
	{
	}
public void OnGUI () 
	{

	}
	
public void Update () 
	{

	if(single_fire>0) { single_fire-=Time.deltaTime;}
		
	RaycastHit hit_;
	Debug.DrawRay(transform.position,transform.TransformDirection(Vector3.forward) * 1000, Color.green);
	
	if (Physics.Raycast(transform.position,transform.TransformDirection(Vector3.forward),out hit_,1000.0f)) 
		{
		
		st_=	hit_.collider.gameObject.name;
			{
		
			if(hit_.collider.gameObject.tag.Equals("Enemy") && weapon_.SelectedWeapon!=null)
			{
			
			
			// single_fire counts down in Update, so after a pulse sets it to 0.4, down stays false
			// for about 0.4 seconds of frames.
			if(single_fire<=0)
			{	
		    weapon_.SelectedWeapon.Fire_Btn_down=true;
			single_fire=0.4f;	
			}
			else 
			weapon_.SelectedWeapon.Fire_Btn_down=false;
			
			weapon_.SelectedWeapon.Fire_Btn=true;
			}
	
			else
			{
			
			if(weapon_.SelectedWeapon!=null){
			weapon_.SelectedWeapon.Fire_Btn_down=false;
			weapon_.SelectedWeapon.Fire_Btn=false;
			}
	
	}	
		
		}
		}
		
		else
		{
			if(weapon_.SelectedWeapon!=null){
			weapon_.SelectedWeapon.Fire_Btn_down=false;
			weapon_.SelectedWeapon.Fire_Btn=false;
			}
		}
	}
}
