/*
 * Applies a vehicle's acceleration percent and steer angle to its WheelColliders and keeps the
 * wheel meshes on the ground. Subclasses set the tuning fields and call Move, which runs
 * UpdatePhysics. UpdatePhysics brakes when the requested direction opposes the first wheel's spin;
 * otherwise it sets motor torque on traction wheels. It also sets the steer angle on every wheel
 * not marked fixed. FixedUpdate places and spins each wheel graphic and, during a skid, yaws the
 * whole car. A skid starts from CarManager's ice collision event, which a coroutine hooks up once
 * the manager, the interface object and the game status exist.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Wheels with hasTraction get motor torque and isFixed wheels are never steered. rotation
/// accumulates the graphic's spin angle in degrees.
/// </summary>
[System.Serializable]
public class Wheel
{
    public WheelCollider collider;
    public Transform graphics;
    public bool hasTraction;
    public bool isFixed;
    internal float rotation = 0;
    
}
public class CarController : MonoBehaviour {
    #region Variables
    public Wheel[] wheels;
    public Transform centerOfMass;

    protected float enginePower;
    protected float maxSteerAngle;
    protected float maxSpeed;
    protected float brakePower;

    internal float currentSpeed;
    protected float accelerationPercent;
    protected float accelerationSpeed;
    protected float currentSteerAngle;
    protected float steerSpeed;

    protected bool isSkid;
    
    internal bool brake;
    private GameObject inGameInterface;
    protected CarManager carManager;
    protected GameStatus gameStatus;
    protected float angleSpeed;
    protected int posOrNeg = 1;
    #endregion
    #region Functii
    public virtual void Start()
    {

        rigidbody.centerOfMass = centerOfMass.localPosition;
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
      
        StartCoroutine(InitializareCarController());
    }
    IEnumerator InitializareCarController()
    {
        carManager = gameObject.GetComponent<CarManager>();
        // Polls once per frame until each object exists, so the ice handler is attached only after
        // all three are available.
        while (carManager == null)
        {
            carManager = gameObject.GetComponent<CarManager>();
            yield return null;
        }
        inGameInterface = GameObject.Find("InGameInterface");
        while (inGameInterface == null)
        {
            inGameInterface = GameObject.Find("InGameInterface");
            yield return null;
        }
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        while (gameStatus == null)
        {
            gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
            yield return null;
        }
        
        
        #region Events

        carManager.onApplyIceCollision += ApplyIceEffect;

        #endregion
    }
    void ApplyIceEffect()
    {
        RotateCar();
    }
    void RotateCar()
    {

        isSkid = true;
        // A steer angle above 0.1 spins with +1; anything else, including driving straight ahead,
        // spins with −1.
        if (currentSteerAngle > 0.1)
            posOrNeg = 1;
        else
            posOrNeg = -1;

        // The spin rate scales with speed: 50 degrees per second at maxSpeed and 25 at half speed.
        // A second ice hit during a skid recomputes both values.
        angleSpeed = currentSpeed * 50/maxSpeed;
        
        // The skid lasts 0.8 seconds. A still-pending call from an earlier hit can end a repeated
        // skid sooner.
        Invoke("IsNotSkiding", 0.8f);
    }
    void IsNotSkiding()
    {
        isSkid = false;
    }
    #region Wheel stuff
    void FixedUpdate()
    {
            if (isSkid)
            {
                transform.Rotate(new Vector3(0, 1, 0), angleSpeed * posOrNeg * Time.deltaTime);
            }

            for (int i = 0; i < wheels.Length; i++)
            {
                // UpdateWheel returns this step's spin increment, which is added to the stored
                // angle so the graphic keeps turning from where it was.
                wheels[i].rotation += UpdateWheel(wheels[i].collider, wheels[i].graphics, wheels[i].rotation);
            }
        }
    
    public virtual void Update()
    {
       
    }
    float UpdateWheel(WheelCollider wheelCollider, Transform wheelGraphics, float rotationVal)
    {
       
        RaycastHit hit = new RaycastHit();
            // The ray reaches the suspension travel plus the radius. On a hit, the graphic's
            // centre sits one radius above the contact point; otherwise it hangs at full
            // suspension extension.
            Vector3 wheelPos = wheelCollider.transform.TransformPoint(wheelCollider.center);
            
          
                        //cast a ray down to where the wheel should hit
            if (Physics.Raycast(wheelPos, -wheelCollider.transform.up, out hit, (wheelCollider.suspensionDistance + wheelCollider.radius)))
                        {
                                wheelGraphics.transform.position = hit.point + (wheelCollider.transform.up * wheelCollider.radius);
                            }
            else
            {
                wheelGraphics.transform.position = wheelPos - (wheelCollider.transform.up * wheelCollider.suspensionDistance);
            }
            
            
            wheelGraphics.transform.rotation = wheelCollider.transform.rotation
                                                * Quaternion.Euler(rotationVal, wheelCollider.steerAngle, 0);

            // rpm × 6 converts revolutions per minute to degrees per second, and multiplying by
            // the frame time gives the degrees for this step. For example, 100 rpm at 0.02 s gives
            // 12 degrees.
            return wheelCollider.rpm * 6 * Time.deltaTime;
        }
        #endregion
    private void UpdatePhysics()
    {
        currentSpeed = rigidbody.velocity.magnitude;

        // The first wheel decides braking for all wheels. Below 10 rpm there is no braking. Above
        // it, the car brakes when acceleration and spin have opposite signs, such as reverse
        // requested while rolling forward.
        if(Mathf.Abs(wheels[0].collider.rpm) < 10)
             {
                brake = false;
                }
        else
                {
                    if(accelerationPercent * wheels[0].collider.rpm >= 0)
                    {
                        brake = false;
                    }
                    else
                    {
                        brake = true;
                    }
                }
        for (int i = 0; i < wheels.Length; i++)
            {
                
                if(brake)
                {
                    
                    // While braking the motor torque is dropped, so the motor does not fight the
                    // brake.
                    wheels[i].collider.motorTorque = 0;
                    wheels[i].collider.brakeTorque = brakePower;
                }
                else
                 {
                    wheels[i].collider.brakeTorque = 0;
                    if (wheels[i].hasTraction)
                    {
                        

                        if (accelerationPercent < 0)
                        {
                            // Reverse gets half the engine power and is cut above half of
                            // maxSpeed, while forward gets full power up to maxSpeed. For example,
                            // enginePower 1000 with accelerationPercent −0.5 gives a torque of
                            // −250.
                            if (currentSpeed < maxSpeed / 2)
                            {
                                wheels[i].collider.motorTorque = enginePower / 2 * accelerationPercent;
                            }
                            else
                                wheels[i].collider.motorTorque = 0;
                        }
                        else
                        {
                            if (currentSpeed < maxSpeed)
                            {
                                wheels[i].collider.motorTorque = enginePower * accelerationPercent;
                            }
                            else
                                wheels[i].collider.motorTorque = 0;
                        }
                        
                        

                    }

                    }
                if (!wheels[i].isFixed)
                {
                    wheels[i].collider.steerAngle = currentSteerAngle;
                }
        }
    }

    public virtual void Move(UserInput input)
    {
        // Only pushes the current fields into the colliders, so subclasses set acceleration and
        // steering before calling it.
        UpdatePhysics();
      
    }
    #endregion
}
