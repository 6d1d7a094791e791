/*
 * Declares a MonoBehaviour that defines no behaviour of its own.
 */
using UnityEngine;

	public class Shine : MonoBehaviour 
	{
	 
	}
