/*
 * Returns the id of the first stored triangle that contains pos and writes that triangle's sID.
 * With no hit it returns -1 and leaves sID as passed.
 */
using UnityEngine;

public class AreaFind : MonoBehaviour {

	static float eps=0.001f;
	public static int getTriangleNum(Vector2 pos,ref int sID){
		int triNum = -1;
		foreach(Triangle_P t in AreaData.instance.triangleList){
			bool b=inTriangle(pos,t.threePos[0].pos,t.threePos[1].pos,t.threePos[2].pos);
			if(b){
				triNum=t.id;
				sID=t.sID;
				break;
			}
		}
		return triNum;
	}
	public static float triangleArea(Vector2 p1,Vector2 p2,Vector2 p3){
		float s=Mathf.Abs((p1.x*p2.y+p2.x*p3.y+p3.x*p1.y-p2.x*p1.y-p3.x*p2.y-p1.x*p3.y)/2);
		return s;
	}
	/// <summary>
	/// Edge points count as inside: the three sub-areas must sum to the whole area within an
	/// absolute 0.001.
	/// </summary>
	public static bool inTriangle(Vector2 p,Vector2 p1,Vector2 p2,Vector2 p3){
		float s1=triangleArea(p1,p2,p3);
		float s2=triangleArea(p,p1,p2);
		s2+=triangleArea(p,p1,p3);
		s2+=triangleArea(p,p2,p3);
		if(Mathf.Abs(s1-s2)<eps)
			return true;
		else
			return false;
	}
}
