/*
 * Zooms a Cinemachine virtual camera according to the player's status. Start sets a fixed starting
 * lens and takes the PlayerParameter instance held by the Player's FSM, so each Update sees the
 * status that FSM changes. ChangeSmoothly moves the lens size a fixed step per frame toward the
 * chosen target.
 */
using UnityEngine;
using Cinemachine;

public class Camera : MonoBehaviour
{
    private PlayerParameter parameter; // 保存自身的参数
    [SerializeField] private float[] orthoConfig = new float[] { 4.5f, 8 };
    private CinemachineVirtualCamera vCamera;

    // Start is called before the first frame update
    void Start()
    {
        vCamera = GetComponent<CinemachineVirtualCamera>();
        parameter = GameObject.Find("Player").GetComponent<FSM>().parameter;

        float size = 4.5f;
        float nearClip = 0f;
        float farClip = 10f;
        vCamera.m_Lens.OrthographicSize = size;
        vCamera.m_Lens.NearClipPlane = nearClip;
        vCamera.m_Lens.FarClipPlane = farClip;
    }

    // Update is called once per frame
    void Update()
    {
        ChangeSize();
    }

    private void ChangeSize()
    {
        float target = vCamera.m_Lens.OrthographicSize;
        if (parameter.playerStatus == PlayerStatus.calm)
        {
            // Calm zooms out to orthoConfig[1] (8 by default); normal and mad use orthoConfig[0]
            // (4.5).
            target = orthoConfig[1];
        }
        else
        {
            target = orthoConfig[0];
        }

        if (vCamera.m_Lens.OrthographicSize != target)
        {
            vCamera.m_Lens.OrthographicSize = ChangeSmoothly(vCamera.m_Lens.OrthographicSize, target);
        }
    }

    /// <summary>
    /// 模拟双眼重影
    /// </summary>
    private float ChangeSmoothly(float origin, float target)
    {
        float difference = target - origin;
        // Within 0.1 of the target it snaps, e.g. 4.55 toward 4.5 returns 4.5.
        if (Mathf.Abs(difference) < 0.1f)
        {
            return target;
        }
        // Dividing by the absolute value keeps only the sign, so each call moves 0.2: 5 toward 8
        // gives 5.2.
        difference /= Mathf.Abs(difference);
        difference *= 0.2f;
        return origin + difference;
    }
}
