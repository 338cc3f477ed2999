/*
 * Builds a triangle mesh from scene objects tagged AreaNode: loadArea numbers the nodes, makes
 * their links symmetric without self-links, keeps each set of three mutually linked nodes as one
 * triangle, then records which triangles share an edge. The shared instance holds the results as a
 * list and as a dictionary keyed by triangle id, and each call rebuilds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AreaData{

	public static AreaData instance=new AreaData();

	public List<Triangle_P> _triangleList=new List<Triangle_P>();
	public Dictionary<int,Triangle_P> _triangleDict=new Dictionary<int, Triangle_P>();
	public List<Triangle_P> triangleList{
		get{return _triangleList;}
	}
	public Dictionary<int,Triangle_P> triangleDict{
		get{return _triangleDict;}
	}

	int areaCount=0;
	public bool hasArea(){
		return areaCount>0;
	}
	public void loadArea(){
		_triangleList.Clear ();
		_triangleDict.Clear ();
		areaCount=0;

		GameObject[] mapNodes=GameObject.FindGameObjectsWithTag("AreaNode");
		Dictionary<GameObject,List<GameObject>> mapMark=new Dictionary<GameObject, List<GameObject>>();
		int _idSeed=0;
		foreach(GameObject go in mapNodes) {
			if(UnityEngine.Debug.isDebugBuild)
			UnityEngine.Debug.Log("go "+go.name);
			mapMark.Add(go,new List<GameObject>());
			PathNode pn=go.GetComponent<PathNode>();
			// Ids follow the order FindGameObjectsWithTag returns, starting at 0, and later steps
			// compare nodes only by id.
			pn.id=_idSeed++;
			List<GameObject> delList=new List<GameObject>();
			foreach(GameObject nb in pn.nodeList){
				// If a node met earlier already lists this one, it keeps the link, so the link is
				// dropped here. Removal waits for delList because changing nodeList inside its own
				// foreach would throw.
				if(mapMark.ContainsKey(nb) && mapMark[nb].Contains(go)){
					delList.Add(nb);
				}else{
					mapMark[go].Add(nb);
				}
			}
			foreach(GameObject rm in delList){
				pn.nodeList.Remove(rm);
			}
		}
		//进行单向排除双向操作
		foreach(GameObject go in mapNodes) {
			PathNode pn=go.GetComponent<PathNode>();
			foreach(GameObject nb in pn.nodeList){
				if(pn.nodeList.Contains(nb)){
					continue;
				}
				pn.nodeList.Add(nb);

			}
		}
		foreach(GameObject go in mapNodes) {
			List<GameObject> delPath=new List<GameObject>();
			PathNode pn=go.GetComponent<PathNode>();
			foreach(GameObject nb in pn.nodeList){
				PathNode pnCur=nb.GetComponent<PathNode>();
				// Drops self-links and mirrors every other link into the neighbor's list, so
				// adjacency ends up symmetric.
				if(pnCur.id==pn.id){
					delPath.Add(nb);
					continue;
				}
				if(!pnCur.nodeList.Contains(go)){
					pnCur.nodeList.Add(go);
				}
			}
			foreach(GameObject rm in delPath){
				pn.nodeList.Remove(rm);
			}
		}

		//形成三角形 
		foreach(GameObject go in mapNodes) {
			PathNode pn=go.GetComponent<PathNode>();
			foreach(GameObject v1 in pn.nodeList){
				PathNode pv1=v1.GetComponent<PathNode>();
				foreach(GameObject v2 in pv1.nodeList){
					PathNode pv2=v2.GetComponent<PathNode>();
					// The three nodes are distinct and linked in a loop, so each triangle is met
					// six times and isNew keeps only the first. Vertices use x and z as plane
					// coordinates.
					if(pv2.nodeList.Contains(go)){
						Triangle_P t=new Triangle_P();
						t.threePos.Add(new BallNode(new Vector2(go.transform.position.x,go.transform.position.z),pn.id,go.transform.position.y));
						t.threePos.Add(new BallNode(new Vector2(v1.transform.position.x,v1.transform.position.z),pv1.id,go.transform.position.y));
						t.threePos.Add(new BallNode(new Vector2(v2.transform.position.x,v2.transform.position.z),pv2.id,go.transform.position.y));
						t.sID=pv2.sID;
						t.id=_triangleList.Count;

						if(isNew(t)){
							t.id=_triangleList.Count;
							_triangleList.Add(t);
						}
					}
				}

			}
		}

		//计算相邻三角形的信息 
		for (int i = 0; i<_triangleList.Count; i++) {
			for(int j=0;j<_triangleList.Count;j++){
				int sameCount=0;
				List<Vector2> sameList=new List<Vector2>();
				foreach(BallNode p1 in _triangleList[i].threePos){
					bool isSame=false;
					foreach(BallNode p2 in _triangleList[j].threePos){
						if(p1.id==p2.id){
							isSame=true;
							break;
						}
					}
					if(isSame){
						sameCount++;
						sameList.Add(p1.pos);
					}
				}
				// Two shared ids mean a shared edge. When i equals j all three ids are shared, so
				// that case is skipped.
				if(sameCount==2){
					TriangleNode tn=new TriangleNode();
					tn.p1=sameList[0];
					tn.p2=sameList[1];
					tn.tid=_triangleList[j].id;
					_triangleList[i].crossList.Add(tn);
				}
			}
		}

        foreach (Triangle_P t in _triangleList)
        {
            _triangleDict.Add(t.id, t);
        }

        areaCount = _triangleDict.Count;
    }

	/// <summary>
	/// Ids within a triangle are distinct, so finding all three in a stored triangle means the same
	/// vertex set in any order, as with 4,7,9 against 9,4,7.
	/// </summary>
	bool isNew(Triangle_P t){
		foreach(Triangle_P tp in _triangleList){
			int count = 3;
			for (int i =0;i<3;i++) {
				int id=t.threePos[i].id;
				for(int j=0;j<3;j++){
					if(id==tp.threePos[j].id){
						count--;
						break;
					}
				}
			}
			if(count==0)
				return false;
		}
		return true;
	}
}
