/*
 * Camera follower that, while isFollow is set and a target exists, eases the chosen axes toward
 * the target each frame with SmoothDamp.
 */
using UnityEngine;
public class QCam : MonoBehaviour
{
	static QCam _instance;
	public static QCam instance{ get { return _instance; } }
	[Header("跟随目标")]
	public Transform cameraTarget;

	public bool isFollow = false;

	[Header("选择跟随方向")]
	public bool isMoveX = false;
	public bool isMoveY = false;

	[Header("平滑值")]
	public  float smoothTime = .1f;

	//摄像机速度标量存储
	private Vector2 velocity;
	
	//摄像机位置移动量
	private Vector3 movVec = new Vector3(0, 0, -10);

	void Awake()
	{
		// A plain assignment, so the last QCam to wake becomes the instance.
		_instance = this;
	}
	
	void Update()
	{
		
		if (null == cameraTarget || !isFollow)
			return;
		
		if (isMoveX) {
			movVec.x = Mathf.SmoothDamp (transform.position.x, cameraTarget.position.x, ref velocity.x, smoothTime);
		}

		if (isMoveY) {
           
			movVec.y = Mathf.SmoothDamp (transform.position.y, cameraTarget.position.y, ref velocity.y, smoothTime);

		}

		//目标位置
		transform.position= movVec;
	}
}
