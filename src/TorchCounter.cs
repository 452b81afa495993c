using UnityEngine;

public class TorchCounter : MonoBehaviour
{
    /// <summary>
    /// Each CandleLight adds one when it is lit.
    /// </summary>
    public int lightCandles;

    void Update()
    {
        GameManager gm = FindObjectOfType<GameManager>();
        // Once every candle burns and no other ending is set, Marley comes and the cop opens the
        // door.
        if (lightCandles >= FindObjectsOfType<CandleLight>().Length && gm.ending == string.Empty)
        {
            gm.ending = "Marley";
            FindObjectOfType<copMainAI>().isMarley = true;
            FindObjectOfType<ActivateMarley>().Activate();
        }
    }
}
