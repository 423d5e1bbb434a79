/*
 * Empty OnEnable handler; enabling this component runs no code.
 */
using UnityEngine;

public class OnEnable_test : MonoBehaviour {
	void OnEnable()
	{

		
	}
}
