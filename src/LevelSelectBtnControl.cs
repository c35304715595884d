using UnityEngine;

public class LevelSelectBtnControl : MonoBehaviour
{

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;


    // Use this for initialization
    void Start()
    {
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);

        // The state is looked up by this GameObject's name, which therefore has to match the level
        // key.
        int state = Common.instance.GetLevelState(this.name);

        switch (state)
        {
            case 0:
                break;
            case 1:
                star1.SetActive(true);
                break;
            case 2:
                star1.SetActive(true);
                star2.SetActive(true);
                break;
            case 3:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;
            // A negative state (unlocked, not yet played) shows no stars, as in
            // SelectLevelBtnControl; any state above 3 shows all three.
            case < 0:
                break;
            default:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
