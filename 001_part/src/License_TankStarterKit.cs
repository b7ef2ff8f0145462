/*
 * Prints a credit and license notice to the console when the object awakes.
 */
using UnityEngine;

public class License_TankStarterKit : MonoBehaviour
{
	public License_TankStarterKit()  {}
	
	public void Awake ()
	{
		Debug.Log("Jordan Vale\t - http://tankkit.example\nSee attached License_TankStarterKit.cs file for license details");
	}
}
