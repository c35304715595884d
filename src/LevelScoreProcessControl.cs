/*
 * Positions three star markers along a score bar at fractions of the top score and lights each one
 * once, with an animation and a particle burst.
 */
using UnityEngine;

public class LevelScoreProcessControl : MonoBehaviour
{

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    /// <summary>
    /// Highest star lit so far. It only increases, so lighting star 3 first makes later calls for
    /// stars 1 and 2 return without playing anything.
    /// </summary>
    private int starStatus = 0;

    //设置进度条
    private int length = 205;   //进度条长度
    private float height = -4.6F;   //进度条高度

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void setStarPositon(int score1, int score2, int score3)
    {
        //设置星星位置
        star1.transform.localPosition = new Vector2(((float)score1 / score3) * length - 103, height);
        star2.transform.localPosition = new Vector2(((float)score2 / score3) * length - 103, height);
        star3.transform.localPosition = new Vector2(length - 103, height);
    }


    /// <summary>
    /// An id other than 1 to 3 reaches default with touchStar still star1 and starStatus unchanged,
    /// so star1's animation and particles play again.
    /// </summary>
    public void lightStar(int id)
    {

        //点亮正确的星星
        GameObject touchStar = star1;
        switch(id)
        {
            case 1:
                touchStar = star1;
                if(starStatus >= 1)
                {
                    return;
                }
                starStatus = 1;
                break;
            case 2:
                touchStar = star2;
                if (starStatus >= 2)
                {
                    return;
                }
                starStatus = 2;
                break;
            case 3:
                touchStar = star3;
                if (starStatus >= 3)
                {
                    return;
                }
                starStatus = 3;
                break;
            default:
                break;
        }

        Animator aniControl = touchStar.GetComponent<Animator>();
        //播放动画
        aniControl.Play("scoreBarStar");

        //初始化粒子系统
        Vector2 pos = touchStar.transform.position;
        // Converts the star's world position into Panel's local space, because the particle is
        // parented to Panel and then placed through localPosition.
        pos = GameObject.Find("Panel").transform.InverseTransformPoint(pos);

        GameObject particle = (GameObject)Instantiate(Resources.Load("Prefab/Particle/starParticle"));
        particle.transform.parent = GameObject.Find("Panel").transform;
        // Setting transform.parent keeps the object's world scale, so the local scale is reset to
        // one after parenting.
        particle.transform.localScale = Vector3.one;
        particle.transform.localPosition = pos;
    }
}
