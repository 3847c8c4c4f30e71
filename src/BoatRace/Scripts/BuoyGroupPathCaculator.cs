/*
 * Converts a section's type and direction into a signed turn angle in degrees: straight and End
 * types give 0.
 */
using UnityEngine;

/// <summary>
/// 路线长度计算的插件  航线顺序检测
/// </summary>
/// 
public class BuoyGroupPathCaculator : MonoBehaviour {

	public int startIndex;
	public int errorIndex;
	public BuoyMaker buoymaker;

	void Start () {
	
	}
	
	void Update () {
	}


	public float GetDegreeAngle(BuoySection section)
	{
		int tempAngle = 0;
		if(section.sectionType == BuoySectionType.Straight05
		   || section.sectionType == BuoySectionType.End
		   || section.sectionType == BuoySectionType.Straight10
		   || section.sectionType == BuoySectionType.Straight30
		   || section.sectionType == BuoySectionType.Straight90)
		{
			tempAngle = 0;
		}
		else
		{
			// A name such as Corner90 would parse to 90, or -90 for a negative direction; a failed
			// parse leaves 0.
			if(section.sectionType.ToString().Contains("Corner"))
			{
				if(int.TryParse(section.sectionType.ToString().Replace("Corner", string.Empty), out tempAngle))
				{
					if(section.direction < 0)
					{
						tempAngle *= -1;
					}
				}
			}
		}

		return tempAngle;
	}
}
