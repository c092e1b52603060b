/*
 * Keeps at most one of several alternative components enabled, chosen by platform name. Start
 * picks the Android one.
 */
using UnityEngine;

public class ScriptForDevice : MonoBehaviour
{

	public MonoBehaviour defaultComponent;
	public MonoBehaviour iosComponent;
	public MonoBehaviour androidComponent;
	public MonoBehaviour tvComponent;
	
	MonoBehaviour actual;

	void Start()
	{
		SwichTo("android");
	}

	public void SwichTo(string type)
	{
		// Falls back to defaultComponent when the name isn't "ios", "android" or "androidtv", or
		// when its component is null.
		actual=defaultComponent;

        if (type == "ios" && iosComponent!=null)
        {
            actual = iosComponent;
        }
		
		if(type=="android" && androidComponent!=null) actual=androidComponent;
        if ( type=="androidtv" && tvComponent!=null) actual=tvComponent;

        // Every component other than the chosen one is disabled. If the chosen one is null, all
        // end up off.
        if (defaultComponent!=null && actual!=defaultComponent) defaultComponent.enabled=false;
		if(iosComponent!=null && actual!=iosComponent) iosComponent.enabled=false;
		if(androidComponent!=null && actual!=androidComponent) androidComponent.enabled=false;
		if(tvComponent!=null && actual!=tvComponent) tvComponent.enabled=false;

		if(actual!=null) actual.enabled=true;
	}
}
