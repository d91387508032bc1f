/*
 * Empty Unity component; its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class BrokenCiver : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
