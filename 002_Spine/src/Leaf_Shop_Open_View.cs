/*
 * Exposes an OnSpineSetting method whose body does nothing.
 */
using UnityEngine;

public class Leaf_Shop_Open_View : MonoBehaviour
{
	

	public void OnSpineSetting()
	{
	}

}
