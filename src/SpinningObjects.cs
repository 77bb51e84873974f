/*
 * Spaces objects evenly on a horizontal circle around this object's local origin and orbits them
 * each frame, turning each one toward the center. Start uses objectPrefab's own transform as slot
 * 0 and instantiates the rest as children. PositionInCircle both assigns the starting angles and
 * advances them in Update.
 */
using UnityEngine;

public class SpinningObjects : MonoBehaviour
{
	private const int 	DEF_NUM_OF_OBJS = 3;
	private const float DEF_RAD = 0.1f;
	
	public	float  		radius;
	public	int 		numberOfObjects;
	public 	float 		spinSpeed 			= 100.0f;
	public 	GameObject 	objectPrefab;

	private Transform[]	spinObjectsTrans;
	private	float[] 	objectAngles;
	private Vector3 	centerPos;
	
	private void Awake()
	{
		if(radius == 0f)
		{
			radius = DEF_RAD;
		}
	}
	
	private void Start () 
	{		
		if(numberOfObjects == 0)
		{
			numberOfObjects = DEF_NUM_OF_OBJS;
		}
		
		spinObjectsTrans = new Transform[numberOfObjects];
		objectAngles = new float[numberOfObjects];

		spinObjectsTrans[0] = objectPrefab.transform;
		for(int i=1; i<numberOfObjects; i++)
		{
			GameObject go = (GameObject)Instantiate(objectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			spinObjectsTrans[i] = go.transform;
			spinObjectsTrans[i].parent = transform;
		}
		
		centerPos = Vector3.zero;
		int objNum = 0;
		foreach(Transform objTrans in spinObjectsTrans)
		{
			objTrans.localPosition = PositionInCircle(centerPos, radius, objNum, false);
			objNum++;
		}
	}
	
	private void Update()
	{
		Transform objTrans;
		Vector3 tempPos;
		Quaternion newRot;
		Vector3 newPos;
		for(int i=0; i<numberOfObjects; i++)
		{
			objTrans = spinObjectsTrans[i];
			
			// Facing is computed from last frame's position, before the move below, so it lags one
			// step.
			tempPos = centerPos - objTrans.localPosition;
			newRot = Quaternion.LookRotation(new Vector3(tempPos.x, tempPos.y, tempPos.z));
			objTrans.localRotation = newRot;
			
			newPos = PositionInCircle(centerPos, radius, i, true);
			objTrans.localPosition = newPos;
		}
	}
	
	Vector3 PositionInCircle(Vector3 center, float radius, int currNum, bool isRotating)
	{
		float ang;
		if(!isRotating)
		{
			// With 3 objects the starting angles are 0, 120 and 240 degrees.
			ang = ( 360f / numberOfObjects )*currNum;
			objectAngles[currNum] = ang;
		}
		else
		{
			ang = objectAngles[currNum];
			// Wrapping happens before the step is added, so a stored angle can briefly exceed 360.
			if(ang >= 360f){ ang -=360f; }
			
			ang += spinSpeed*Time.deltaTime;
			objectAngles[currNum] = ang;
		}

		Vector3 pos;
		// Degrees are converted to radians and y stays at the center: at 0 degrees with radius 0.1
		// the position is (0.1, 0, 0).
		float x = center.x + radius * Mathf.Cos(ang*Mathf.PI/180f );
		float y = center.y;
		float z = center.z + radius * Mathf.Sin(ang*Mathf.PI/180f );
		pos = new Vector3(x, y, z);
		return (pos);
	}
	
	private void DestroyObjects()
	{
		foreach(Transform objTrans in spinObjectsTrans)
		{
			Destroy(objTrans.gameObject);
		}
		enabled = false;
	}
}
