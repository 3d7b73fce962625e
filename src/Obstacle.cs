/*
 * Sets up and moves one obstacle. Setup calls choose its material and Enemy tag and multiply its
 * scale and mass; SetMotionElements stores start position, start time, speed vector, pattern,
 * frequency and spin in shared fields, which Update reads each frame to spin the Rigidbody and
 * move it with MovePosition.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

    public int i, j;
    public Rigidbody rigid;
    Vector3 rot;
    public bool isMovingObject;
    Vector3 spdVec;
    int pattern;
    Vector3 symmetricVec;
    float delay;
    float bmrg;
    Vector3 startPos;
    private bool hasContinuousMotion;
    private float startingTime;

    void Awake() {
        rigid = GetComponent<Rigidbody>();
        if (GetComponent<LODGroup>() == null) {
            gameObject.AddComponent<LODGroup>();
        }
    }

    void Start() {
    }
     
    void Update() {
        if (rigid != null) {
            // Only rot.z is used, applied as spin about world y in radians per second.
            Vector3 rot = Vector3.zero;
            rot.y = this.rot.z;
            rigid.angularVelocity = rot;
        }
        if (hasContinuousMotion) {
            switch (pattern) {
            case 1:
                // At t = 0 the cosine term gives -symmetricVec, cancelled by the trailing
                // +symmetricVec, so the path starts at startPos and loops around startPos +
                // symmetricVec.
                rigid.MovePosition((startPos + spdVec * Mathf.Sin((Time.time - startingTime) * 0.5f * bmrg)) - (symmetricVec * Mathf.Cos((Time.time - startingTime) * 0.5f * bmrg)) + symmetricVec);
                break;
            case 2:
                // Sways along symmetricVec at twice the main rate, with amplitude 0.2·bmrg.
                rigid.MovePosition(startPos + spdVec * Mathf.Sin((Time.time - startingTime) * 0.5f * bmrg) + symmetricVec * bmrg * 0.2f * Mathf.Sin((Time.time - startingTime) * bmrg));
                break;
            default:
                // For example, bmrg = 2 gives 1 rad/s, a period near 6.28 s; bmrg = 0 leaves it at
                // startPos.
                rigid.MovePosition(startPos + spdVec * Mathf.Sin((Time.time - startingTime) * 0.5f * bmrg));
                break;
            }
        }
    }

    public void setColor(bool isFriend, Material mater) {
        if (!isFriend) {
            gameObject.tag = "Enemy";
            GetComponent<MeshRenderer>().material = LevelGenerator.mInstance.materials[LevelGenerator.ColorCombIndex];
        }
        else {
            GetComponent<MeshRenderer>().material = LevelGenerator.mInstance.materials[10];
        }
    }

    public void setScale(Vector3 size) {

        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3((size.x * scale.x), (size.y * scale.y), (size.z * scale.z));
        if (rigid != null) {
            // Mass scales by the square root of the volume factor: size (2,2,2) gives √8 ≈ 2.83
            // times the mass.
            rigid.mass *= Mathf.Sqrt(size.x*size.y*size.z);
        }
        else {
            Debug.LogError("rigid 为空");
        }
    }

    public void setAsMovingObject(int offset) {
        isMovingObject = true;
    }

    public void SetMotionElements(int entryTime, int direction, int speed, int frictionOrPattern, int boomerang, int rotation) {
        Debug.Log("-----------SetMotionElements--------------------");
        startPos = transform.position;
        setDelay(entryTime);
        // directionZ is 0, so spdVec lies in the XY plane and symmetricVec becomes (0, 0,
        // spdVec.x); direction 90 makes it near zero, collapsing patterns 1 and 2 into the plain
        // swing.
        setSpeedVector(speed, direction, 0);
        // 与速度方向垂直（水平面内），模式1沿它绕圈
        symmetricVec = new Vector3(-spdVec.z, 0f, spdVec.x);
        setBoomerangOrFriction(boomerang, frictionOrPattern);
        setAngularVelocity(new Vector3(0, 0, rotation));
        hasContinuousMotion = true;
    }

    public void setDisplacement(Vector3 displacement) {
        Vector3 pos = transform.position;
        pos.x += displacement.x;
        pos.y += displacement.y;
        // Z is subtracted, so positive displacement.z moves toward -z.
        pos.z -= displacement.z;
        transform.position = pos;
    }

    public void setType(Vector3 scale,  bool isFriend, Material mat) {
        GetComponent<MeshRenderer>().material = mat;
        Vector3 theScale = GetComponent<Transform>().localScale;
        transform.localScale = new Vector3(theScale.x * scale.x, theScale.y * scale.y, theScale.z *scale.z);
        rigid.mass *= Mathf.Sqrt(scale.x * scale.y * scale.z);
        if (!isFriend) {
            gameObject.tag = "Enemy";
        }
    } 

    public void setSpeedVector(int speed, int directionXY, int directionZ) {
        // Speed 12, direction 0 and directionZ 0 give (0.996, 0, 0).
        spdVec = (speed * Mathf.Cos(Mathf.Deg2Rad*directionXY)) * Vector3.right * 0.083f*Mathf.Cos(Mathf.Deg2Rad*directionZ);
        spdVec += (speed * Mathf.Sin(Mathf.Deg2Rad*directionXY)) * Vector3.up * 0.083f* Mathf.Cos(Mathf.Deg2Rad * directionZ);
        // The z part skips the 0.083 factor.
        spdVec += (speed * Mathf.Sin(Mathf.Deg2Rad*directionZ)) * Vector3.back;
    }

    public void setDelay(float entryTime) {
        delay = entryTime;
        // Path time in Update counts from here.
        startingTime = Time.time + delay;
    }

    public void setRotation (float rotation) {
        transform.Rotate(0, 0, rotation);
    }

    public void setAngularVelocity(Vector3 angularVelocity) {
        rot = angularVelocity;
    }

    public void setBoomerangOrFriction(int boomerang, int frictionOrPattern) {
        bmrg = boomerang;
        pattern = frictionOrPattern;
    }
}
