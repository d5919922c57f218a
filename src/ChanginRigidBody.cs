/*
 * Drives a physics-based player whose movement, jump and gravity all act in the body's own local
 * frame, so they follow it when it is turned onto another face. Each fixed step first re-runs the
 * ground linecast, then applies the values held in the public axis and jump fields, adds the local
 * gravity, and advances two timed transitions: a slerp of the body onto a new plane and a lerp of
 * the camera pitch. A two-point collision whose contact lies beside the player, across its up
 * axis, starts a 90-degree plane change through InitierRotationPlan, which also starts a camera
 * pitch reset. IsGrounded reads isChangingPlane and stops re-checking the ground while a plane
 * change runs, so the player stays grounded through it.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;


/// <summary>
/// Unity adds a Rigidbody when the script is attached; the CapsuleCollider and AudioSource fetched
/// in Start are not required this way, and the jump and landing sounds call m_AudioSource directly.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class ChanginRigidBody : MonoBehaviour
{



    /// <summary>
    /// Applied each physics step as a force in local space, so the default pull toward local down
    /// turns with the player. The Physics.gravity initializer only sets the starting value; an
    /// inspector value replaces it.
    /// </summary>
    public Vector3 personalGravity = Physics.gravity;
    public bool gravityIsPersonal = true;
    /// <summary>
    /// OnCollisionEnter adds ±90 to one component before each plane change, and RotationPlan
    /// compares the sum with transform.eulerAngles. Unity reports eulerAngles in the 0 to 360
    /// range, and this sum is never wrapped into it.
    /// </summary>
    public Vector3 m_WantedRotation;
    [HideInInspector]
    public bool isGrounded = true;
    
    /// <summary>
    /// Local unit axes; AddRelativeForce and IsGrounded scale them, so front, right and down are
    /// always the body's own axes.
    /// </summary>
    Vector3 relativeFront = new Vector3(0, 0, 1);
    Vector3 relativeRight = new Vector3(1, 0, 0);
    Vector3 relativeUp = new Vector3(0, 1, 0);
    private Rigidbody rigBod;
    private CapsuleCollider playerCollider;
    public Quaternion m_RotationOrigine;
    public Quaternion m_NewRotation;
    private Quaternion changingPlaneRotation;
    /// <summary>
    /// Quarter turns about world axes, built in Start; InitierRotationPlan left-multiplies one onto
    /// the current rotation.
    /// </summary>
    private Quaternion rotationX90;
    private Quaternion rotationXneg90;
    private Quaternion rotationY90;
    private Quaternion rotationYneg90;
    private Quaternion rotationZ90;
    private Quaternion rotationZneg90;
    private AudioSource m_AudioSource;
    [SerializeField] private AudioClip[] m_FootstepSounds;
    [SerializeField] private AudioClip m_JumpSound;
    [SerializeField] private AudioClip m_LandSound;
    public bool m_ReactToCollision = true;

    // Camera properties
    [SerializeField] public Camera cam;
    /// <summary>
    /// The walking push shrinks as the whole velocity magnitude nears this value and is zero at or
    /// above it.
    /// </summary>
    public float walkSpeed;
    /// <summary>
    /// Degrees per unit of mouse input, shared by yaw and pitch and multiplied by sensX or sensY.
    /// </summary>
    public float rotationSpeed;
    /// <summary>
    /// Applied for one physics step in the default Force mode, so the resulting speed change
    /// depends on the body's mass and the fixed step.
    /// </summary>
    public Vector3 jumpSpeed;
    /// <summary>
    /// InverseX and InverseY flip its sign and save it; a saved value loaded in Start replaces this
    /// default.
    /// </summary>
    public int sensX = 1;
    public int sensY = 1;
    /// <summary>
    /// Seconds for a plane change, turned into a step count once in Start; later edits, or a later
    /// change of Time.fixedDeltaTime, have no effect.
    /// </summary>
    public float m_PlaneChangeSpeed;
    public float m_RetourCameraSpeed;

    // Tournant le plan
    private bool isChangingPlane = false;
    /// <summary>
    /// Steps done in the current plane change; divided by nbStepChangingPlaneNeeded to give the
    /// slerp factor.
    /// </summary>
    private float nbStepChangingPlane = 0;
    private float nbStepChangingPlaneNeeded;
    // Resetant la vue au plan
    private bool isChangingFacing = false;
    private Vector3 m_newFacing;
    private float m_newHauteurCamera = 0;
    private float nbStepChangingFacing = 0;
    private float nbStepChangingFacingNeeded;
    private Vector3 originalFacing;
    private float originalHauteurCamera;

    // Variable en transition de plan
    private Vector3 changingPlaneVector;
    /// <summary>
    /// Accumulated camera pitch in degrees; the mouse code clamps it to -89 through 89.
    /// </summary>
    private float hauteurCamera = 0;



    /// <summary>
    /// Latched jump request, cleared only when a jump is applied.
    /// </summary>
    private bool KeyJumpDown = false;
    public bool KeyJumpPressed = false;

    /// <summary>
    /// Read each physics step by MyFixedInputs; nothing in this class writes them, so another
    /// component has to set them.
    /// </summary>
    public float VerticalAxis;
    public float HorizontalAxis;
    public float MouseX;
    public float MouseY;


    // Start is called before the first frame update
    void Start()
    {
        // Converts seconds to fixed steps: 0.5 s at a 0.02 s step gives 25, and a change runs 26
        // steps because it ends only once the counter passes 25. If the quotient is not whole, the
        // last factor stays below 1, e.g. 25/25.5.
        nbStepChangingPlaneNeeded = m_PlaneChangeSpeed / Time.fixedDeltaTime;
        nbStepChangingPlane = nbStepChangingPlaneNeeded;
        nbStepChangingFacingNeeded = m_RetourCameraSpeed / Time.fixedDeltaTime;
        nbStepChangingFacing = nbStepChangingPlaneNeeded;

        // Reads cam.name, so Start throws here and skips the rest of its setup when no camera is
        // assigned.
        Debug.Log("Start cam " + cam.name);
        rigBod = GetComponent<Rigidbody>();
        playerCollider = GetComponent<CapsuleCollider>();
        m_AudioSource = GetComponent<AudioSource>();
        rotationX90 = Quaternion.Euler(90, 0, 0);
        rotationXneg90 = Quaternion.Euler(-90, 0, 0);
        rotationY90 = Quaternion.Euler(0, 90, 0);
        rotationYneg90 = Quaternion.Euler(0, -90, 0);
        rotationZ90 = Quaternion.Euler(0, 0, 90);
        rotationZneg90 = Quaternion.Euler(0, 0, -90);
        if (PlayerPrefs.HasKey("sensX"))
        {
            sensX = PlayerPrefs.GetInt("sensX");
            Debug.Log("sensX" + sensX);
        }
        if (PlayerPrefs.HasKey("sensY"))
        {
            sensY = PlayerPrefs.GetInt("sensY");
            Debug.Log("sensY" + sensY);
        }
    }

    /// <summary>
    /// Ground state is refreshed before the inputs, so a jump in this step sees the current
    /// isGrounded.
    /// </summary>
    void FixedUpdate()
    {
        IsGrounded();
        MyFixedInputs();
    }
    void Update()
    {
    }
    private void MyFixedInputs()
    {
        if(CrossPlatformInputManager.GetButton("DevPause"))
        {
            Debug.Break();
        }

        // Deplacements
        if (VerticalAxis != 0 || HorizontalAxis != 0)
        {
            // Adds a velocity change along the normalized local input direction, sized by the
            // speed still missing below walkSpeed times the fixed step. Example: walkSpeed 5,
            // speed 3, step 0.02 gives 2 × 0.02 = 0.04 per step; at speed 5 or more the clamp
            // gives 0. Normalizing keeps diagonal input no faster, and the magnitude includes
            // falling speed.
            rigBod.AddRelativeForce(
                    ((relativeFront * VerticalAxis) + (relativeRight * HorizontalAxis)).normalized
                     * Mathf.Clamp(walkSpeed - rigBod.velocity.magnitude, 0, walkSpeed) * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }

        // Jump
        if (KeyJumpDown && isGrounded)
        {
            rigBod.AddRelativeForce(jumpSpeed);
            Debug.Log("AddRelativeForce(jumpSpeed) " + jumpSpeed);
            m_AudioSource.clip = m_JumpSound;
            m_AudioSource.Play();
            KeyJumpDown = false;
        }
        if (KeyJumpPressed)
        {
            // Cancels half of personalGravity while held; this runs even when gravityIsPersonal is
            // false, and then it pushes the player toward the side opposite personalGravity.
            rigBod.AddRelativeForce(-personalGravity / 2);
        }


        // Deplacement regarder et modification vertical de la camera
        if (MouseX != 0)
        {
            // Yaw turns the rigidbody itself: right-multiplying applies the Euler turn about the
            // body's local Y axis.
            Vector3 v3degrees = new Vector3(0, MouseX, 0) * rotationSpeed * sensX;
            rigBod.MoveRotation(rigBod.rotation * Quaternion.Euler(v3degrees));
        }
        if (MouseY != 0)
        {
            // Limits the step so hauteurCamera stays within -89 to 89: at 80 with a request of 20
            // the bounds are -169 and 9, so the camera turns 9 and hauteurCamera reaches 89.
            float changmentCamera = Mathf.Clamp(MouseY * rotationSpeed * sensY, -89f - hauteurCamera, 89f - hauteurCamera);
            hauteurCamera += changmentCamera;
            Vector3 v3degrees = new Vector3(changmentCamera, 0 , 0);
            // Rotate works in the camera's local space; the minus sign makes positive
            // hauteurCamera a negative X rotation.
            cam.transform.Rotate(-v3degrees);
        }

        // GRavityPersonal

        if(gravityIsPersonal)
        {
            rigBod.AddRelativeForce(personalGravity);
        }

        // Rotation
        RotationPlan();

        // ChangementFacingJoueur
        ChangementDirectionCamera();
    }

    private void DevFunction()
    {
        Debug.Log("DEV :  ");
    }





    /// <summary>
    /// Starts a timed lerp of the camera pitch from its current value to p_NewHauteurCamera,
    /// advanced once per physics step by ChangementDirectionCamera; calling it again restarts from
    /// the current pitch.
    /// </summary>
    public void InitierChangementDirectionCamera(Vector3 p_NewFacing, float p_NewHauteurCamera = 0)
    {
        isChangingFacing = true;
        nbStepChangingFacing = 0;
        m_newFacing = p_NewFacing;
        m_newHauteurCamera = p_NewHauteurCamera;
        originalHauteurCamera = hauteurCamera;
        originalFacing = cam.transform.localEulerAngles;
    }

    /// <summary>
    /// Each step sets the pitch to Lerp(start, target, counter / needed) and writes the camera's
    /// local Euler angles as (-pitch, 0, 0), which also zeroes local yaw and roll. It runs after
    /// the mouse code in the same step, so mouse pitch is overwritten until the reset ends.
    /// </summary>
    private void ChangementDirectionCamera()
    {
        if(isChangingFacing)
        {
            // resetHauteur
            hauteurCamera = Mathf.Lerp(originalHauteurCamera, m_newHauteurCamera, nbStepChangingFacing / nbStepChangingFacingNeeded);            
            cam.transform.localEulerAngles = new Vector3(-hauteurCamera, 0, 0);

            nbStepChangingFacing++;
            if (nbStepChangingFacing > nbStepChangingFacingNeeded)
            {
                isChangingFacing = false;
            }
        }
    }



    /// <summary>
    /// Refused while a plane change runs, or while airborne when p_needGround is true; refused
    /// calls only log. An accepted call starts a camera pitch reset to 0 and records the start and
    /// target rotations for RotationPlan.
    /// </summary>
    public void InitierRotationPlan(Quaternion p_NewRotation, bool p_needGround = true)
    {
        if(isChangingPlane || (!isGrounded && p_needGround))
        {
            Debug.Log(" -----> PAS InitierRotationPlan isChangingPlane " + isChangingPlane + " isGrounded : " + isGrounded+ " p_needGround : " + p_needGround) ;
            Debug.Log(" -----> PAS InitierRotationPlan  " + (isChangingPlane || (!isGrounded && p_needGround)) + "(!isGrounded && p_needGround) " + (!isGrounded && p_needGround));
            return;
        }
        InitierChangementDirectionCamera(Vector3.zero);
        Debug.Log(" ----->  InitierRotationPlan isChangingPlane " + isChangingPlane + " isGrounded : " + isGrounded + " p_needGround : " + p_needGround);
        isChangingPlane = true;
        // Left-multiplying applies the turn about world axes. Example: from an upright identity
        // rotation, rotationZneg90 turns local up from (0,1,0) to (1,0,0).
        m_NewRotation = p_NewRotation*transform.rotation;
        changingPlaneRotation = transform.rotation;
        nbStepChangingPlane = 0;
    }

    /// <summary>
    /// Each step writes Slerp(start, target, counter / needed) straight to transform.rotation.
    /// Unity's Vector3 comparison uses a small tolerance, so the early stop also fires on nearly
    /// equal angles.
    /// </summary>
    private void RotationPlan()
    {
        // Also ends the change early if eulerAngles exactly equals m_WantedRotation. Otherwise it
        // runs until the counter passes nbStepChangingPlaneNeeded.
        if (transform.eulerAngles != m_WantedRotation
            && isChangingPlane)
        {
            transform.rotation = Quaternion.Slerp(changingPlaneRotation, m_NewRotation, nbStepChangingPlane / nbStepChangingPlaneNeeded);
            nbStepChangingPlane++;
            if(nbStepChangingPlane> nbStepChangingPlaneNeeded)
            {
                isChangingPlane = false;
            }
        }
        else
        {
            isChangingPlane = false;
        }
    }

    void OnDrawGizmosSelected()
    {
    }

    /// <summary>
    /// Handles only collisions with exactly two contacts at distinct points: it measures where the
    /// first contact lies beside the player, across its up axis, and may start a plane change. A
    /// single contact is ignored, and more than two are only logged.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] myContact = new ContactPoint[2];
        if (collision.contactCount == 2)
        {
            collision.GetContacts(myContact);
            Debug.Log("<<<<<<<<<>>>>>>>>>Info collision "+ (myContact[0].point == myContact[1].point)+myContact[0].point + myContact[1].point);
            if (myContact[0].point != myContact[1].point)
            {
                Debug.Log(" -------------------------------------");
                Debug.Log(" Info collision " + collision.gameObject.name + " NB : " + collision.GetContacts(myContact));
                foreach (ContactPoint contact in myContact)
                {
                    Debug.Log(" Info collision contact point : " + contact.point);
                    Debug.DrawLine(transform.position, contact.point, Color.blue, 5f);
                }

                // Multiplies each coordinate of the first contact by 1 - |up component|, dropping
                // the one along an axis-aligned up. Example: up (0,1,0) and contact (3,5,-2) give
                // (3,0,-2).
                Vector3 oppposite = new Vector3(myContact[0].point.x * -(Mathf.Abs(transform.up.x) - 1), myContact[0].point.y * -(Mathf.Abs(transform.up.y) - 1), myContact[0].point.z * -(Mathf.Abs(transform.up.z) - 1));
                Debug.Log(" Info collision fr " + (transform.right + transform.forward) + (transform.right + transform.forward).normalized + (transform.position - oppposite));


                if (m_ReactToCollision)
                {
                    // Offset from that point to the player; the next three lines zero it again
                    // along up. Example continued: position (3.5,6,-2) gives (0.5,6,0), then
                    // (0.5,0,0).
                    float coordX = transform.position.x - oppposite.x;
                    float coordY = transform.position.y - oppposite.y;
                    float coordZ = transform.position.z - oppposite.z;

                    coordX -= coordX * Mathf.Abs(transform.up.x);
                    coordY -= coordY * Mathf.Abs(transform.up.y);
                    coordZ -= coordZ * Mathf.Abs(transform.up.z);
                    Debug.Log(" Info collision x : " + coordX + " y : " + coordY + " z : " + coordZ);

                    // Each block picks the axis up mainly points along; a case inside fires when
                    // exactly one offset component lies outside ±0.01, so the cases in a block
                    // exclude each other. m_WantedRotation changes before InitierRotationPlan
                    // runs, even when that call refuses.
                    if (transform.up.x > 0.5f)
                    {
                        Debug.Log(" Info collision transform.up.x > 0 " + transform.up.x);
                        if (coordY< -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationZneg90 >>>>>>>>>>>>>>>>" + m_WantedRotation);
                            InitierRotationPlan(rotationZneg90);
                        }
                        if ( coordY > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationZ90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationZ90);
                        }

                        if ( coordZ < -0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationY90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationY90);
                        }
                        if (coordZ > 0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log("<<<<<<<<<<<<<<< Info collision rotationYneg90>>>>>>>>>>>>>>>> " +m_WantedRotation);
                            InitierRotationPlan(rotationYneg90);
                            
                        }

                    }
                    if (transform.up.y > 0.5f)
                    {
                        Debug.Log(" Info collision transform.up.y > 0 " + transform.up.y);
                        if (coordX<-0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" Info collision rotationZ90 " + m_WantedRotation);
                            InitierRotationPlan(rotationZ90);
                        }
                        // Example continued: offset (0.5,0,0) matches here, adds (0,0,-90) and
                        // turns up to (1,0,0), pointing from the contact toward the player.
                        if (coordX > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" Info collision rotationZneg90 " + m_WantedRotation);
                            InitierRotationPlan(rotationZneg90);
                        }

                        if (coordZ < -0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01)
                        {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" Info collision rotationXneg90 " + m_WantedRotation);
                            InitierRotationPlan(rotationXneg90);
                        }
                        if (coordZ > 0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01)
                        {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log(" Info collision rotationX90 " + m_WantedRotation);
                            InitierRotationPlan(rotationX90);
                        }
                    }
                    if (transform.up.z > 0.5f)
                    {
                        Debug.Log(" Info collision transform.up.z > 0 " + transform.up.z);
                        if ( coordY < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationX90 >>>>>>>>>>>>>>>>" + m_WantedRotation);
                            InitierRotationPlan(rotationX90);
                        }
                        if ( coordY > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationXneg90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationXneg90);
                        }
                        if ( coordX < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationYneg90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationYneg90);
                        }
                        if (coordX > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log("<<<<<<<<<<<<<<< Info collision rotationY90>>>>>>>>>>>>>>>> "+m_WantedRotation);
                            InitierRotationPlan(rotationY90);
                        }
                    }
                    if (transform.up.x < -0.5f)
                    {
                        Debug.Log(" Info collision transform.up.x < 0 " + transform.up.x);
                        if (coordY < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationZ90 >>>>>>>>>>>>>>>>" + m_WantedRotation);
                            InitierRotationPlan(rotationZ90);
                        }
                        if (coordY > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationZneg90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationZneg90);
                        }
                        if ( coordZ < -0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationYneg90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationYneg90);
                        }
                        if (coordZ > 0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log("<<<<<<<<<<<<<<< Info collision rotationY90>>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationY90);
                        }
                    }
                    if (transform.up.y < -0.5f)
                    {
                        Debug.Log(" Info collision transform.up.y > 0 " + transform.up.y);
                        if ( coordX < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" Info collision rotationZneg90 " + m_WantedRotation);
                            InitierRotationPlan(rotationZneg90);
                        }
                        if (coordX > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" Info collision rotationZ90 " + m_WantedRotation);
                            InitierRotationPlan(rotationZ90);
                        }

                        if ( coordZ < -0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" Info collision rotationX90 " + m_WantedRotation);
                            InitierRotationPlan(rotationX90);
                        }
                        if (coordZ > 0.01 && coordX < 0.01 && coordX > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log(" Info collision rotationXneg90 " + m_WantedRotation);
                            InitierRotationPlan(rotationXneg90);
                        }
                    }
                    if (transform.up.z < -0.5f)
                    {
                        Debug.Log(" Info collision transform.up.z > 0 " + transform.up.z);
                        if ( coordY < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, 90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationXneg90 >>>>>>>>>>>>>>>>" + m_WantedRotation);
                            InitierRotationPlan(rotationXneg90);
                        }
                        if (coordY > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordX < 0.01 && coordX > -0.01) {
                            m_WantedRotation += new Vector3(0f, 0f, -90f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationX90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationX90);
                        }
                        if (coordX < -0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(-90f, 0f, 0f);
                            Debug.Log(" <<<<<<<<<<<<<<< Info collision rotationY90 >>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationY90);
                        }
                        if (coordX > 0.01 && coordZ < 0.01 && coordZ > -0.01 && coordY < 0.01 && coordY > -0.01) {
                            m_WantedRotation += new Vector3(90f, 0f, 0f);
                            Debug.Log("<<<<<<<<<<<<<<< Info collision rotationYneg90>>>>>>>>>>>>>>>> " + m_WantedRotation);
                            InitierRotationPlan(rotationYneg90);
                        }
                    }

                }

                Debug.Log("=======================================");
            }
        }
        if (collision.contactCount > 2)
        {
            Debug.Log(" /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\  ");
            Debug.Log(" nb Point de contact " + collision.gameObject.name + " : " + collision.contactCount);
            Debug.Log(" /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\ /!\\  ");
        }


        Vector3 gravity = Physics.gravity;
        Vector3 oldGravity = gravity;
        gravity.x = oldGravity.y;
        gravity.y = oldGravity.z;
        gravity.z = oldGravity.x;
    }

    private void StopChangingPlane()
    {
        isChangingPlane = false;
    }

    /// <summary>
    /// Draws each contact normal as a white debug ray on every physics step the collision lasts.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        foreach (ContactPoint contact in collisionInfo.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.white);
        }
    }

    bool IsGrounded()
    {
        
        //Check if GameObject is on the ground using RayCasting
        Vector3 v = Quaternion.Euler(transform.eulerAngles) * (-relativeUp * 2);
        Debug.DrawLine(transform.position, transform.position + v, Color.red, 1f);
        // Airborne: look for ground and play the landing sound on the step it is found.
        if (!isGrounded)
        {
            
            // The third argument is a layer mask, so only objects on layers whose bits are set in
            // it count as ground.
            isGrounded = Physics.Linecast(transform.position, transform.position + v, 3);
            if (isGrounded)
            {
                Debug.Log("IG Audio Source " + m_AudioSource);
                m_AudioSource.clip = m_LandSound;
                m_AudioSource.Play();
            }
        }
        else if (!isChangingPlane)
        {
            // Re-checked only outside a plane change; during one, isGrounded keeps its last value.
            isGrounded = Physics.Linecast(transform.position, transform.position + v , out RaycastHit hit,3);
            if(isGrounded)
            {
                // Every physics step spent on a WeightReact-tagged object calls StartFalling with
                // the player's up; the object needs a ReactPlat component, or GetComponent returns
                // null and the call throws.
                if (hit.transform.tag == "WeightReact")
                {
                    hit.transform.GetComponent<ReactPlat>().StartFalling(transform.up);
                }
            }
        }

        return isGrounded;
    }

    /// <summary>
    /// Only latches the request; the jump happens on the next physics step that finds the player
    /// grounded.
    /// </summary>
    public void TryJump()
    {
        KeyJumpDown = true;
    }


    /// <summary>
    /// Flips horizontal look and saves the sign so a later Start restores it.
    /// </summary>
    public void InverseX()
    {
        sensX = -sensX;
        PlayerPrefs.SetInt("sensX", sensX);
        Debug.Log("Set sensX" + sensX);
    }

    public void InverseY()
    {
        sensY = -sensY;
        PlayerPrefs.SetInt("sensY", sensY);
        Debug.Log("Set sensY" + sensY);
    }

}
