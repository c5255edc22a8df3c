/*
 * A door that opens once enough levels in one set are complete, with the set chosen by the two
 * flags. In the free build it shows no number and points its sign at the full version. Otherwise
 * it shows how many levels remain, and it destroys itself and its sign once the count reaches
 * value.
 */
using UnityEngine;
using System;

[Serializable]
public class LockCode : MonoBehaviour {

	public int value;
	public DynamicText dt;
	public SignpostCode sign;
	
	public bool playerpack;
	public bool xl;

	public virtual void Start () {
		if ( Globals.free ) {
			dt.SetText ( string.Empty );
			if ( sign )
				sign.message = "buy the full version to unlock this door and play 16 more levels";
		}
		else {
			dt.SetText ( string.Empty + ( value - GetLevelsComplete ().Length ) );
			if ( sign )
				sign.message = "you need to beat " + ( value - GetLevelsComplete ().Length ) + " more levels to open this door";
			
			if ( GetLevelsComplete ().Length >= value ) {
				if ( sign )
					Destroy ( sign.gameObject );
				Destroy ( gameObject );
			}
		}
	}

	public virtual string[] GetLevelsComplete () {
		// When both flags are set, playerpack takes precedence over xl.
		return ( playerpack ? Globals.pplevelscomplete : ( xl ? Globals.xllevelscomplete : Globals.levelscomplete ) );
	}

	public virtual void Update () {
		
	}
}
