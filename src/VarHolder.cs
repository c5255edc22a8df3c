/*
 * Carries one public integer, type; updates do nothing.
 */
using System;    
using UnityEngine;

[Serializable]
public class VarHolder : MonoBehaviour
{
	public int type;
    
	public virtual void  Start ()
	{
		
	}
	
	public virtual void  Update ()
	{
		
	}
	public void Main ()
	{
	} 
}
