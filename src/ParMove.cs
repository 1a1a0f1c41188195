/*
 * Pulls the particles of the attached ParticleSystem toward a fixed point. Start converts target's
 * position into a world point at this object's depth. Once the system has been playing for one
 * second, Update calls Play every frame to move each live particle toward that point.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParMove : MonoBehaviour
{
    private ParticleSystem par;
    private ParticleSystem.Particle[] arrPar;
    //粒子数量
    private int arrCount;

    //停下来的屏幕位置
    public Transform target;
    private Vector3 viewportPos;

    public float speed = 0.1f;
    public Camera _camera;
    /// <summary>
    /// Countdown that is reset to one second whenever the system is not playing. Once it reaches
    /// zero it stays there while playing, so Play runs every frame.
    /// </summary>
    float time = 1f;

    //3D unity作粒子移动不能用屏幕坐标直接换算成世界坐标，需要拿物体离屏幕距离的深度进行位置坐标换算
    void Awake()
    {
        par = GetComponent<ParticleSystem>();
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];
    }

    void Start()
    {
        Vector3 position = this.transform.position;
        //target距离屏幕的坐标
        Vector3 endpos = Camera.main.ScreenToViewportPoint(target.position);
        //物体距离camera的深度
        Vector3 thisScreenPos = _camera.WorldToViewportPoint(new Vector3(0, 0, position.z));
        //把物体离屏幕的距离与z轴深度传给摄像机
        Vector3 viewportPoint = _camera.ViewportToWorldPoint(new Vector3(endpos.x, endpos.y, thisScreenPos.z));
        viewportPos = new Vector3(viewportPoint.x, viewportPoint.y, position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (par.isPlaying)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Play();
            }
        }
        else
        {
            time = 1f;
        }
    }

    //移动粒子
    public void Play()
    {
        if (par == null)
            return;
        if (par.isPlaying)
        {
            arrCount = par.GetParticles(arrPar);
            //设置粒子移动方向以及速度
            for (int i = 0; i < arrCount; i++)
            {
                // MoveTowards advances at most speed units per call, and the step is not scaled by
                // frame time. With speed 0.1, a particle 2 units away arrives after 20 frames.
                arrPar[i].position = Vector3.MoveTowards(arrPar[i].position, viewportPos, speed);
            }
            par.SetParticles(arrPar, arrCount);
        }
    }
}
