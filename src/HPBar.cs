/*
 * Picks the heart-rate bar's sprite set from the player's life, treated as a fraction from 0 to 1,
 * every frame.
 */
using UnityEngine;

public class HPBar : MonoBehaviour
{
    private Character player;
    private UISpriteAnimation animation;

    private int[] levels = { 0, 22, 45, 72, 90 };

    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Character>();
        animation = GetComponent<UISpriteAnimation>();
    }

    void Update()
    {
        float percent = player.GetLifePercentage();

        int frame = 0;

        if (percent != 0)
        {
            // Each quarter of life moves one step up levels: 0.5 gives floor(2)+1 = 3, which is
            // bc72. Any nonzero life shows at least bc22, and full life is capped at bc90.
            frame = Mathf.Min(Mathf.FloorToInt(percent / (1.0f / (levels.Length - 1))) + 1, levels.Length - 1);
        }

        if (frame < 0)
        {
            frame = 0;
        }        

        animation.namePrefix = "batCardioCS5_bc" + levels[frame] + "/";
    }
}
