/*
 * Turns new touches into raycasts from the main camera, and shakes the camera while
 * LevelManager.camShakeTime lies in the future. Each touch that begins calls checkGrenadeTouch,
 * which sends Detonate to the first object tagged Grenade that a cluster of rays hits.
 * checkHeadShot casts a single ray and sends 1000 damage to a collider named HeadShot. After Die,
 * touches and camera handling stop entirely.
 */
using UnityEngine;

public class HeadShotTouch : MonoBehaviour {
	
	private Vector2 touchPosition;
	private bool dead;
	private int shotDistance;
	private float camShakeTime;
	
	/// <summary>
	/// These are the camera's x and y from Start. Whenever shaking is not active, the camera snaps
	/// back to them.
	/// </summary>
	private Vector2 defaultCamPos;
	
	public HeadShotTouch(){
		shotDistance = 20;
	}
	
	// Use this for initialization
	public void Start () {
		dead = false;
		shotDistance = 20;
		camShakeTime = 0;
	
		defaultCamPos.x = Camera.main.transform.position.x;
		defaultCamPos.y = Camera.main.transform.position.y;
	}
	
	public void Die(){
		dead = true;
	}
	
	public void checkHeadShot(){
		
		Ray ray = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x, touchPosition.y, 0.1f));
		var hit = new RaycastHit();
		
		// Rays reach only shotDistance, which is 20 world units.
		if (Physics.Raycast (ray, out hit, shotDistance)) {
			if(hit.collider.name == "HeadShot")
				hit.collider.SendMessageUpwards("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	public void checkGrenadeTouch(){
		
		RaycastHit hit = new RaycastHit();
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y));
		
		
		// Besides the touch point, rays at ±10 and ±5 pixels on both diagonals let a slightly off
		// touch still hit a grenade. Breaking at the first grenade means one touch detonates at
		// most one.
		Ray[] astraRayArray = new Ray[9];
		astraRayArray[0] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x, touchPosition.y, 0.1f));
		astraRayArray[1] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x + 10 , touchPosition.y + 10, 0.1f));
		astraRayArray[2] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x - 10, touchPosition.y - 10, 0.1f));
		astraRayArray[3] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x - 10 , touchPosition.y + 10, 0.1f));
		astraRayArray[4] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x + 10, touchPosition.y - 10, 0.1f));
		astraRayArray[5] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x + 5 , touchPosition.y + 5, 0.1f));
		astraRayArray[6] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x - 5, touchPosition.y - 5, 0.1f));
		astraRayArray[7] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x - 5 , touchPosition.y + 5, 0.1f));
		astraRayArray[8] = Camera.main.ScreenPointToRay (new Vector3(touchPosition.x + 5, touchPosition.y - 5, 0.1f));
		
		
		foreach (Ray ray in astraRayArray) {
			if(Physics.Raycast (ray, out hit, shotDistance)){
				if(hit.transform.tag == "Grenade"){
					hit.collider.SendMessageUpwards("Detonate", hit.transform, SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(dead)
			return;
		
		// Every touch that began this frame is checked, so two fingers can detonate two grenades.
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began){
				touchPosition = touch.position;
				checkGrenadeTouch();
			}
		}
		
		camShakeTime = LevelManager.camShakeTime;
		
		// camera shaking effect
		if(camShakeTime > Time.time){
			// Offsets are added to the current position, not to the default one. The camera
			// therefore drifts by the running sum until shaking ends and the else branch restores
			// it.
			float cos = Mathf.Cos(Time.time * 100) * Time.deltaTime * 10;
			Vector3 camPos = Camera.main.transform.position;
			camPos.x = camPos.x + cos;
			camPos.y = camPos.y + cos;
			Camera.main.transform.position = camPos;
			float sin = Mathf.Sin(Time.time * 100) * Time.deltaTime * 10;
			camPos = Camera.main.transform.position;
			camPos.x = camPos.x + sin;
			camPos.y = camPos.y + sin;
			Camera.main.transform.position = camPos;
		}else{
			
			// reset camera to default position
			Vector3 camPos = Camera.main.transform.position;
			camPos.x = defaultCamPos.x;
			camPos.y = defaultCamPos.y;
			Camera.main.transform.position = camPos;
		}
	
	}
	
}
