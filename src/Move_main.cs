/*
 * Drives a physics car: each FixedUpdate computes a drive value, reads keys and shared static
 * flags, records speed, then spins every wheel rigidbody with torque scaled by its radius. Driving
 * only begins once MoveCar sets move_. Static fields carry speed and control flags to and from
 * other scripts. Awake sizes the radius array and Start fills it, so both must run before the
 * first FixedUpdate.
 */
using System;

using UnityEngine;


[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Move_main : MonoBehaviour {
    public GameObject Car;
    public GameObject CarBody;
    public GameObject CenterOfMass;
    public GameObject Smoke;
    public GameObject Ensemble;
    public bool UserControlled = true;
    public int MaxSpeed = 130;
    [NonSerialized]
    public static int CurrentSpeed;
    public int CurrentSpeedInKmph;
    public float Acceleration = 15;
    private float Velocity;
    private ParticleAnimator SmokeEmmiter;
    private float CurrentVelocity;
    [NonSerialized]
    public static bool CarMoveLeft;
    [NonSerialized]
    public static bool CarMoveRight;
    [NonSerialized]
    public static bool CarHandbrake;
    [NonSerialized]
    public static bool CarFlip;
    [NonSerialized]
    public static bool Reset;
    public GameObject[] Wheels;
    public float[] WheelRadius;
    public float[] WheelTorqueAmount;
    [NonSerialized]
    public static float axisH;
    [NonSerialized]
    public static float axisV;
    public bool move_;
    public virtual void Awake() {
        SmokeEmmiter = (ParticleAnimator)Smoke.GetComponent(typeof(ParticleAnimator));
        // Sized here and filled in Start from each wheel's SphereCollider, so every wheel needs a
        // SphereCollider and a rigidbody.
        WheelRadius = new float[Wheels.Length];
    }
    public virtual void Start() {
        // Static fields keep their values across a level reload, so they are cleared each time the
        // scene starts.
        CarMoveLeft = false;
        CarMoveRight = false;
        CarHandbrake = false;
        CarFlip = false;
        Reset = false;
        axisH = 0;
        CarBody.rigidbody.centerOfMass = CenterOfMass.transform.localPosition;
        for (var i = 0; i <= Wheels.Length - 1; i++) {
            WheelRadius[i] = ((SphereCollider)Wheels[i].GetComponent(typeof(SphereCollider))).radius;
        }
        CalculateVelocity();
    }
    public virtual void FixedUpdate() {
        CalculateVelocity();
        GetUserInput();
        GetCurrentspeed();
        if (UserControlled) {
            for (var i = 0; i <= Wheels.Length - 1; i++) {
                // Example: Velocity 3 and radius 0.5 give torque 3 / 0.5 * 10 = 60 about
                // Vector3.back, so smaller wheels get more torque for the same drive value.
                Wheels[i].rigidbody.AddTorque(Vector3.back * (Velocity / WheelRadius[i]) * 10);
            }
        }
    }
    public virtual void Update() {
        // The smoke pushes upward in proportion to the drive value, so Velocity 3 gives a y force
        // of 60.
        var speed_ = Velocity * 20;
        var v = SmokeEmmiter.force;
        v.y = speed_;
        SmokeEmmiter.force = v;
    }
    public virtual float InputGetAxis(string axis) {
        var value = Input.GetAxis(axis);
        return ((Mathf.Abs(value) > 0.005f)) ? (value) : (0);
    }
    public virtual void CalculateVelocity() {
        if (move_) {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so Acceleration 15 and a step
            // of 0.02 give 15 * 0.02 * 10 = 3, well inside the ±MaxSpeed clamp.
            CurrentVelocity = Acceleration * 1 * Time.deltaTime * 10;
            Velocity = Mathf.Clamp(CurrentVelocity, -MaxSpeed, MaxSpeed);
            axisH = 1;
            CarMoveLeft = false;
            CarMoveRight = true;
        }
    }
    public virtual void MoveCar() {
        move_ = true;
        Debug.Log("MoveCar");
        axisH = 1;
        CarMoveRight = true;
        CarMoveLeft = false;
    }
    public virtual void GetUserInput() {
        if (Input.GetKey(KeyCode.Space) || CarHandbrake) {
            for (var i = 0; i <= Wheels.Length - 1; i++) {
                Wheels[i].rigidbody.freezeRotation = true;
            }
        } else {
            CarHandbrake = false;
            for (var i = 0; i <= Wheels.Length - 1; i++) {
                Wheels[i].rigidbody.freezeRotation = false;
            }
        }
        if (Input.GetKey(KeyCode.R) || Reset) Application.LoadLevel(Application.loadedLevel);
        if (Input.GetKey(KeyCode.Z) || CarFlip) FlipCar();
    }
    public virtual void FlipCar() {
        // Keeps the facing direction but rebuilds the up vector toward world up, then lifts the
        // car 0.2 units so it clears the ground.
        Ensemble.transform.rotation = Quaternion.LookRotation(Ensemble.transform.forward);
        var v = Car.transform.position;
        v.y = (Car.transform.position.y + 0.2f);
        Car.transform.position = v;
    }
    public virtual void GetCurrentspeed() {
        // Body speed in m/s times 3.6 gives km/h, truncated toward zero, so 10 m/s becomes 36.
        CurrentSpeed = (int)(CarBody.rigidbody.velocity.magnitude * 3.6f);
        CurrentSpeedInKmph = CurrentSpeed;
    }
    public virtual void Main() {
        CarBody = GameObject.Find("Body");
        CenterOfMass = GameObject.Find("CoM");
        Smoke = GameObject.Find("Smoke");
        Ensemble = GameObject.Find("Ensemble");
    }
}
