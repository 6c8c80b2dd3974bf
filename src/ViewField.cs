/*
 * Builds, every frame, a fan-shaped mesh of what the player can see. Update casts rays across fov
 * degrees from startingAngle, each stopping at the first collider in layerMask or at viewDistance,
 * and joins neighbouring end points into triangles around origin. ChangeFOV, called each frame by
 * FSM, moves fov and viewDistance toward the status's pair in config and picks which layer blocks
 * sight, while SetOrigin and SetAimDirection place the fan.
 */
using System;
using UnityEngine;
using Cinemachine;

public class ViewField : MonoBehaviour
{
    // ==================可视域变量==================
    [SerializeField] private LayerMask layerMask;
    public Transform playerTransform; // the transform of player
    private Mesh mesh;
    private int configIndex;
    public float fov;
    public Vector3 origin; // the point of view
    public float startingAngle;
    private float viewDistance;
    private float timer = 0.2f;
    // ==================可视域变量==================

    // ========可视域变化参数==========
    public static float[] config = new float[] { 70, 5, // normal
    25, 8, // calm
    360, 2
    }; // mad
    // ========可视域变化参数==========

    // 记录在屏幕上的鼠标位置，以和屏幕中心进行对比
    private Vector3 mousePosition, screenCenter;

    // Start is called before the first frame update
    void Start()
    {
        #region 可视域初始化
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh; // the shape of projection is stored at 'mesh'
        fov = 70f; // init field of view
        origin = Vector3.zero; // init origin
        configIndex = 0; // set player to be 'normal'
        viewDistance = 5;
        layerMask = LayerMask.GetMask("Object");
        #endregion
    }

    // Update is called once per frame
    void Update()
    {
        int rayCount = 60;
        float angle = startingAngle;
        // With fov 70 and 60 rays, each step is about 1.17 degrees.
        float angleIncrease = fov / rayCount;

        // 创建流程
        Vector3[] vertices = new Vector3[rayCount + 2]; // vertice
        Vector2[] uv = new Vector2[vertices.Length];
        // rayCount + 1 rays give rayCount + 2 vertices (origin plus one per ray) and rayCount
        // triangles, one between each pair of neighbouring rays.
        int[] triangles = new int[rayCount * 3];

        vertices[0] = origin; // the start vertice

        int vertexIndex = 1;
        int triangleIndex = 0;
        // The loop runs 61 times for 60 segments; the first ray only sets a vertex and each later
        // ray closes a triangle with the previous one.
        for (int i = 0; i <= rayCount; i++)
        {
            Vector3 vertex;
            RaycastHit2D raycastHit2D = Physics2D.Raycast(origin, GetVectorFromAngle(angle), viewDistance, layerMask);
            if (raycastHit2D.collider == null)
            {
                // no hit
                vertex = origin + GetVectorFromAngle(angle) * viewDistance;
            }
            else
            {
                // hit
                vertex = raycastHit2D.point;
            }
            vertices[vertexIndex] = vertex;

            if (i > 0)
            {
                triangles[triangleIndex] = 0;
                triangles[triangleIndex + 1] = vertexIndex - 1;
                triangles[triangleIndex + 2] = vertexIndex;

                triangleIndex += 3;
            }
            vertexIndex++;
            // The angle decreases, so the fan sweeps clockwise starting from startingAngle.
            angle -= angleIncrease;
        }

        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        // Bounds are recomputed so culling uses the new vertex extent.
        mesh.RecalculateBounds();

        timer -= Time.deltaTime;
    }

    /// <summary>
    /// 给出角度，返回方向向量
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    private Vector3 GetVectorFromAngle(float angle)
    {
        // angle = 0 → 360
        float angleRad = angle * (Mathf.PI / 180f);
        // 0 degrees points along +x and 90 along +y.
        return new Vector3(Mathf.Cos(angleRad), Mathf.Sin(angleRad));
    }

    public void SetOrigin(Vector3 origin)
    {
        this.origin = origin;
    }

    /// <summary>
    /// 计算出视野中心线的朝向
    /// </summary>
    /// <param name="angle"></param>
    public void SetAimDirection(float angle)
    {
        // Offsetting by half the fov centres the clockwise sweep on the aim: aim 30 with fov 70
        // gives 65, so rays run from 65 down to -5.
        startingAngle = angle + fov / 2f;
    }

    /// <summary>
    /// 改变视野的函数
    /// </summary>
    public void ChangeFOV(PlayerStatus status)
    {
        float newFov = fov, newDistance = viewDistance;

        switch (status)
        {
            case PlayerStatus.normal:
                // normal is 0, so indices 0 and 1 give fov 70 and distance 5; calm reads 2 and 3
                // (25, 8), mad reads 4 and 5 (360, 2).
                newFov = config[(int)PlayerStatus.normal * 2];
                newDistance = config[(int)PlayerStatus.normal * 2 + 1];
                
                layerMask = LayerMask.GetMask("Object");
                break;
            case PlayerStatus.calm:
                newFov = config[(int)PlayerStatus.calm * 2];
                newDistance = config[(int)PlayerStatus.calm * 2 + 1];

                // Calm lets the Default layer block sight instead of Object.
                layerMask = LayerMask.GetMask("Default");
                break;
            case PlayerStatus.mad:
                newFov = config[(int)PlayerStatus.mad * 2];
                newDistance = config[(int)PlayerStatus.mad * 2 + 1];
                // Mad leaves layerMask as the previous status set it.
                break;
        }

        // 设定和目前视野不同才需要进行变化处理
        if(fov != newFov)
        {
            fov = ChangeSmoothly(fov, newFov);
        }

        if(viewDistance != newDistance)
        {
            viewDistance = ChangeSmoothly(viewDistance, newDistance);
        }
        
    }

    /// <summary>
    /// 模拟双眼重影
    /// </summary>
    private float ChangeSmoothly(float origin, float target)
    {
        float difference = target - origin;
        // Dividing by the absolute value keeps only the sign, so each call moves 0.5: fov 70
        // toward 25 goes 69.5, 69, and reaches 25 after 90 frames.
        difference /= Mathf.Abs(difference);
        difference *= 0.5f;
        return origin + difference;
    }
}
