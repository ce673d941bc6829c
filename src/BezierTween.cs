/*
 * Flies an object along a quadratic Bezier curve from startPos to targetPos in the XY plane, then
 * destroys it, counting a coin when the type is COIN. Callers set the positions and call
 * StartTween. Update then advances BezierTime by speed per second, so the flight lasts 1/speed
 * seconds. The control point is pushed sideways toward x = 0 and upward by random amounts, which
 * bends the path.
 */
using UnityEngine;

public class BezierTween : MonoBehaviour
{
    public Vector3 startPos = Vector3.zero;
    public Vector3 targetPos = Vector3.zero;

    public float speed = 1f;

    private float StartPointX;
    private float StartPointY;
    private float EndPointX;
    private float EndPointY;
    private float BezierTime;
    private float CurveX;
    private float CurveY;


    private float ControlPointX = 500f;
    private float ControlPointY = 500f;
    private float timer;
    private bool isEnable;

    public TweenAlpha ta;
    public TweenScale ts;

    public float startScale = 1;

    public enum ObjectType
    {
        COIN,
        BALL,
    }


    public ObjectType objectType;

   
    
    void Start()
    {
        
    }

    public void StartTween()
    {
        startScale = transform.localScale.x;
        StartPointX = startPos.x;
        StartPointY = startPos.y;

        EndPointX = targetPos.x;
        EndPointY = targetPos.y;

        // Example: StartPointX 1.5 gives a control X between -1.5 and -0.5, pulling the curve
        // toward x = 0. StartPointY 0 gives a control Y between 1 and 2.
        if(StartPointX >= 0)
        {
            ControlPointX = StartPointX - Random.Range(2f,3f);
        }
        else
        {
            ControlPointX = StartPointX + Random.Range(2f,3f);
        }

        ControlPointY = StartPointY + Random.Range(1f,2f);

        isEnable = true;

        ts.enabled = true;
    }


    private void TweenOver()
    {
        if(objectType == ObjectType.COIN)
        {
            // Each coin flown here adds one to the saved count, refreshes the coin UI and writes
            // achievement data.
            GameData.coinCount++;
            NGUI_Manager._instance.CoinUpdate();
            GameData.Write_Achievement_Data();
        }


        Destroy(gameObject);
    }

    void Update()
    {
        if (!isEnable) return;

        BezierTime += Time.deltaTime * speed;

        if (BezierTime >= 1f)
        {
            BezierTime = 0f;
            TweenOver();
        }

        // Quadratic Bezier: at BezierTime 0.5 the point is 0.25 times start plus 0.5 times control
        // plus 0.25 times end.
        CurveX = (1 - BezierTime) * (1 - BezierTime) * StartPointX + 2 * BezierTime * (1 - BezierTime) * ControlPointX + BezierTime * BezierTime * EndPointX;
        CurveY = (1 - BezierTime) * (1 - BezierTime) * StartPointY + 2 * BezierTime * (1 - BezierTime) * ControlPointY + BezierTime * BezierTime * EndPointY;

        // Z is forced to 0, so startPos.z and targetPos.z have no effect on the path.
        transform.position = new Vector3(CurveX, CurveY, 0);    
    }    
}
