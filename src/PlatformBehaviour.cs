/*
 * Drives the rigidbody on the child "Platform" along a line set by Angle and Distance, and sizes
 * and places the child "Rail" sprite to match. Awake caches the start pose, builds the unit
 * direction and end point, and zeroes speeds for disabled motion. Start launches velocity and
 * torque unless SingleAction is set. Each FixedUpdate reverses the platform once it strays too
 * far; in SingleAction mode, PerformSingleAction starts one run that stops at the far end.
 */
using UnityEngine;

public class PlatformBehaviour : MonoBehaviour
{
	//Variables
	[SerializeField]
	private bool drawGizmos = true;
    public bool AllowMovement, AllowRotation, SingleAction;
    public float Distance;
    public int Angle;
	public float movementSpeed;
	public float rotationSpeed;
    public bool rotationDirection;
    public int rotationAngle;
    private Vector2 direction;
    private Vector2 actualPos;
    private Vector2 startingPos;
    private Vector2 finishPos;
    private Vector3 startingRot;
    private Vector3 directionRot;
    private Quaternion finishRot;
    private float distanceBuffor;
    private bool GoingBack;
    private bool RotationAction;
    private bool MovementAction;
	private Transform rail;
    private Transform platform;
    private Rigidbody2D rig;

    void Awake()
    {
        rig = GetComponentFromChild.GetComponentFromNamedChild<Rigidbody2D>(gameObject, "Platform");
        platform = transform.FindDeepChild("Platform");
		rail = transform.FindDeepChild("Rail");
        startingRot = platform.transform.rotation.eulerAngles;
        startingPos = platform.transform.position;
        // Turns Angle from degrees into a unit vector; for example, Angle 90 gives (0,1), so
        // Distance 3 puts finishPos 3 units above the start.
        direction.x = Mathf.Cos(Angle * Mathf.Deg2Rad);
        direction.y = Mathf.Sin(Angle * Mathf.Deg2Rad);
		distanceBuffor = 0;
		GoingBack= false;
        if (!AllowMovement)
        {
            Distance = 0;           
            Angle = 0;
            movementSpeed = 0;
        }
        finishPos = startingPos + direction * Distance;
        if (!AllowRotation)
        {
            rotationSpeed = 0;
        }
        if (rotationDirection)
        {
            directionRot = new Vector3(startingRot.x, startingRot.y, startingRot.z + rotationAngle);
        }
        else
        {
            directionRot = new Vector3(startingRot.x, startingRot.y, startingRot.z - rotationAngle);
        }
        finishRot = Quaternion.Euler(directionRot);
        setRail();
    }
    // Use this for initialization
    void Start()
    {
        if (!SingleAction)
        {
            // Speed is scaled by fixedDeltaTime times 100. With the default step of 0.02 the
            // factor is 2, so movementSpeed 5 gives 10 units per second.
            rig.velocity = direction * Time.fixedDeltaTime * movementSpeed * 100;
            rig.AddTorque(rotationSpeed * 100);
        }
    }

    void FixedUpdate()
    {
		Move();		
    }

    void Rotate()
    {
        float distBuff = Mathf.DeltaAngle(transform.rotation.z, Angle);
        Vector2 vectorBuff = Vector2.zero;
        if (RotationAction)
        {
            Debug.Log("kręce bo:" + RotationAction.ToString());
            rig.AddTorque(rotationSpeed * 100);
        }
        if (distBuff > Angle && SingleAction)
        {
            rig.rotation = 0;
        }
    }


	public void PerformSingleAction()
	{
		MovementAction = true;
		RotationAction = true;
		Debug.Log("Akcja wykonana");

	}
	
	private void setRail()
	{
		Vector2 scaleBuff = rail.GetComponent<SpriteRenderer>().size;
		// Width grows by twice Distance so the rail covers both sides of finishPos; for example,
		// width 1 and Distance 3 gives 6.
		scaleBuff.x *= Distance * 2;
		rail.GetComponent<SpriteRenderer>().size = scaleBuff;
		rail.RotateAround(platform.transform.position, Vector3.forward, Angle);
		rail.position = finishPos;
	}
	private void Move()
	{
		
		actualPos = platform.transform.position;
		// Measured from finishPos, so the platform can travel Distance on either side of it, from
		// startingPos to startingPos plus twice Distance along direction.
		distanceBuffor = Vector2.Distance(finishPos, actualPos);
		Vector2 velocBuff = Vector2.zero;
		if (MovementAction)
		{
			rig.velocity = direction * Time.fixedDeltaTime * movementSpeed * 100;
			MovementAction = false;
		}
		// At the start the gap equals Distance exactly, so the platform does not stop or reverse
		// before it has moved.
		if (distanceBuffor > Distance)
		{
			if (!SingleAction)
			{
				rig.velocity = -direction * Time.fixedDeltaTime * movementSpeed * 100;
				direction = -direction; 
			}
			else
			{
				rig.velocity = velocBuff;
			}
		}

	}
}
