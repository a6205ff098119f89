/*
 * Cycles the renderer's colour around the hue wheel, stepping 5 degrees each second, using its own
 * HSV to RGB conversion.
 */
using UnityEngine;
using System.Collections;

public class HueSpinner : MonoBehaviour {
	
	public Color color;
	public float h=0,s=1,v=1,a=1;

	void Awake () {
		StartCoroutine(SpinHSV());
	}
	#region HSV CONVERSION
	public static Color ColorFromHSV(float h, float s, float v, float a=1)
    {
                if (s == 0)
                    return new Color(v, v, v, a);

                // The hue is wrapped into 0 up to 360 and split into a 60-degree sector and a
                // fraction within it. For h=200 and s=v=1, the sector is 3 and the fraction is
                // 0.333, so n=0, p=0.667 and r=0.333, and case 3 gives the colour (0, 0.667, 1).
                float hueAngle = Mathf.Repeat(h, 360f) / 60f;
                int hueSlice = (int)hueAngle;

                float n = v * (1f-s);				// minimum rgb
                float p = v * (1f-s*(hueAngle-hueSlice));		
                float r = v * (1f-s*(1f-(hueAngle-hueSlice)));

                Color color = new Color(0,0,0,a);

                switch(hueSlice){
                        case 0:
                                color.r = v;
                                color.g = r;
                                color.b = n;
                        break;
                        case 1:
                                color.r = p;
                                color.g = v;
                                color.b = n;
                        break;
                        case 2:
                                color.r = n;
                                color.g = v;
                                color.b = r;
                        break;
                        case 3:
                                color.r = n;
                                color.g = p;
                                color.b = v;
                        break;
                        case 4:
                                color.r = r;
                                color.g = n;
                                color.b = v;
                        break;				
                        default:
                                color.r = v;
                                color.g = n;
                                color.b = p;
                        break;
                }

                return color;
    }
	#endregion
	
	
	IEnumerator SpinHSV()
	{
		while(true){
		h+=5;
		// The hue runs 355, 360 and then resets to 0. Since 360 and 0 give the same colour, that
		// colour shows for two seconds, and a full cycle takes 73 seconds.
		if(h>360)
		{
			h=0;
		}
		
		color=ColorFromHSV(h,s,v,a);
		renderer.material.color=color;
	
		yield return new WaitForSeconds(1);
		}
	}
}
