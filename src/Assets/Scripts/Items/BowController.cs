using UnityEngine;

public class BowController : MonoBehaviour
{
    public GameObject bowStringObject;
    public float stringReturnTime = 0.5f;       // Czas w sekundach, po ilu sekundach cięciwa wróci na miejce

    Transform handTransform;
    Vector3 beginStringPos;
    Vector3 releaseBowStringPoint;

    bool holdString = false;

    float releaseLerpIt = 0;
    float releaseCurrT = 1;

    void Start()
    {
        beginStringPos = bowStringObject.transform.localPosition;

        GetComponent<Item>().OnDeselectInToolbarEvent += OnDeselectInToolbar;
    }

    public void GrabBowString(Player player)
    {
        handTransform = player.playerHandRight.transform;
        holdString = true;
    }

    public void ReleaseBowString()
    {
        releaseBowStringPoint = bowStringObject.transform.localPosition;
        holdString = false;
        releaseCurrT = 0;
    }

    void OnDeselectInToolbar(Player player)
    {
        // Gdy gracz zmieni broń na toolbarze wtedy cięciwa zmieni swoją pozycję na wyjściową
        if(holdString)
        {
            holdString = false;
            bowStringObject.transform.localPosition = beginStringPos;
        }
    }

    void Update()
    {
        if(holdString)
        {
            // przemieszczanie cięciwy do ręki
            bowStringObject.transform.position = handTransform.position;
        }
        else
        {
            if (releaseCurrT < 1)
            {
                //przesunięcie cięciwy z ostatniej pozycji na wyjściową
                bowStringObject.transform.localPosition = Vector3.Lerp(
                    releaseBowStringPoint, beginStringPos, releaseCurrT);
                releaseCurrT += Time.deltaTime / stringReturnTime;
            }
            else
            {
                bowStringObject.transform.localPosition = beginStringPos;
            }
        }
    }
}
