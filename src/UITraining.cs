/*
 * Tutorial slideshow over a level. Each current-id change stops any running animation and loads
 * the sprites for that pack and level. If there are any, it hides the in-game menu, fades the
 * canvas group in, cycles the sprites periodCount times and then calls Skip. Skip, which is also a
 * button target, starts CloseCoroutine, which fades out, restores the menu and asks
 * TrainingInLevel to show its own hint. isClosing keeps a second close from starting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UITraining : MonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] Button skipButton;
    [SerializeField] CanvasGroup group;
    [SerializeField] Sprite[] sprites;
    
    [SerializeField] GameObject inGameMenu;

    [Header("Скрывать вначале")]
    [SerializeField] bool isHideInStart = true;
    [Range(0, 1)]
    [SerializeField] float startAlphaStep = 0.05f;
    [SerializeField] float startAlphaDeltaTime = 0.1f;

    [Range(0, 1)] [SerializeField] float startAlpha;

    [Header("Пауза")]
    [SerializeField] float startDelay = 1f;
    [Header("Показ изображений")]
    [SerializeField] float loopDeltaTime = 0.1f;

    [SerializeField] float periodDeltaTime;
    [SerializeField] int periodCount = 1;
    
    [Header("Пауза")]
    [SerializeField] float finishDelay = 1f;

    [Header("Скрывать в конце")]
    [SerializeField] bool isHideInFinish = true;
    [SerializeField] float finishAlphaStep = 0.05f;
    [SerializeField] float finishAlphaDeltaTime = 0.1f;

    [SerializeField] bool usePause = true;
    float realTime;
    public bool isClosing;

    void Update()
    {
        realTime = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        GameController.ActionUpdateCurrId += HandleUpdateCurrId;
        HandleUpdateCurrId(GameController.CurrPackId, GameController.CurrLevelId);
    }

    void OnDisable()
    {
        GameController.ActionUpdateCurrId -= HandleUpdateCurrId;
    }

    void HandleUpdateCurrId(int? packId, int? levelId)
    {
        // Stopping first prevents an old slideshow or fade from running alongside the new one.
        // Resetting isClosing lets the next Skip start a fresh close.
        StopAllCoroutines();
        isClosing = false;
        if (packId.HasValue && levelId.HasValue)
            sprites = TrainingInfo.Get(packId.Value, levelId.Value);
        else
            sprites = new Sprite[0];

        if (sprites.Length > 0)
            StartCoroutine("SpriteAnimationCoroutine");
        else
            group.alpha = 0;
    }

    IEnumerator SpriteAnimationCoroutine()
    {
        skipButton.interactable = true;
        inGameMenu.SetActive(false);

        image.sprite = sprites[0];
        
        if(isHideInStart)
        {
            group.alpha = startAlpha;
            // The alpha is clamped, so the loop ends on exactly 1; it needs startAlphaStep above 0
            // to get there. From 0 with step 0.05 and 0.1 s waits, the fade takes about 20 steps,
            // or 2 s.
            do
            {
                group.alpha = Mathf.Clamp(group.alpha + startAlphaStep, 0, 1);
                yield return new WaitForSeconds(startAlphaDeltaTime);
            } while (group.alpha != 1);
        }
        else
        {
            group.alpha = 1;
        }
        
        yield return new WaitForSeconds(startDelay);
        // One period shows every sprite for loopDeltaTime and then waits periodDeltaTime. Three
        // sprites at 0.1 s with periodCount 2 and no period gap take 0.6 s, plus startDelay and
        // finishDelay.
        for (int period = 0; period < periodCount; period++)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                image.sprite = sprites[i];
                yield return new WaitForSeconds(loopDeltaTime);
            }
            yield return new WaitForSeconds(periodDeltaTime);
        }
        
        yield return new WaitForSeconds(finishDelay);
        Skip();
    }

    /// <summary>
    /// Disabling the skip button prevents further presses while the close runs. isClosing stops a
    /// second fade-out from being started.
    /// </summary>
    public void Skip()
    {
        StopAllCoroutines();
        skipButton.interactable = false;
        if(!isClosing)
            StartCoroutine("CloseCoroutine");
    }

    IEnumerator CloseCoroutine()
    {
        isClosing = true;
        if (isHideInFinish)
        {
            do
            {
                // Clamping makes the loop end on exactly 0, and finishAlphaStep must be above 0
                // for that to happen.
                group.alpha = Mathf.Clamp(group.alpha - finishAlphaStep, 0, 1);
                yield return new WaitForSeconds(finishAlphaDeltaTime);
            } while (group.alpha != 0);
        }

        // This also covers the case where isHideInFinish is false and the panel vanishes at once.
        group.alpha = 0f;

        inGameMenu.SetActive(true);
        if (TrainingInLevel.i != null)
            TrainingInLevel.i.ShowIfNeed();
    }
}
