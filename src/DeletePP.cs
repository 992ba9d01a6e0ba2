/*
 * Wipes every saved PlayerPrefs key at startup when delete is ticked.
 */
using UnityEngine;

public class DeletePP : MonoBehaviour
{
public bool delete;
void Start () 
{
if (delete==true)
{PlayerPrefs.DeleteAll();}
}	
	void Update () 
	{
		
	}
}
