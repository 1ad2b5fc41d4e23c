/*
 * Component with an empty Awake, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class EditorStaticBatching : MonoBehaviour
{
	void Awake()
	{
	}
}
