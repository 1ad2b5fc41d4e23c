/*
 * Win screen. Initialize stores stars and money and sets the artwork, star colors and description;
 * the money shows correctly only if Initialize runs before Start. Start writes the prize and fades
 * the panel in. When the panel reports it is shown, ShowStars starts a coroutine that reveals one
 * star every 0.15 seconds with a numbered sound, then unregisters itself so the reveal runs once.
 * Each finished star raises a static subject that increments visibleStars, and OnDestroy
 * unregisters from it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasPanelAnimation))]
public class UI_WinPanel : MonoBehaviour
{
    [SerializeField]
    private UI_WinStarsLayout starsLayout;
    [SerializeField]
    private UI_WinArtwork artwork;
    [SerializeField]
    private WinPanelColorsData colorsData;
    [SerializeField]
    private UI_WinPrize prize;
    [SerializeField]
    private UI_WinDescription description;

    private CanvasPanelAnimation panelAnimation;

    private int visibleStars;
    private int stars;
    private int money;

    private float betweenStarsTime = 0.15f;

    private void Awake()
    {
        panelAnimation = GetComponent<CanvasPanelAnimation>();
        UI_WinStar.OnStarVisible.Register(OnStarVisible);

        GameEndPermissions.ShowSpecialPanel();
    }

    private void Start()
    {
        prize.SetMoney(money);
        panelAnimation.FadeIn();
        panelAnimation.OnPanelShow.Register(ShowStars);
    }

    public void Initialize(int stars, int money)
    {
        this.stars = stars;
        this.money = money;

        artwork.UpdateArtworkForStars(stars);

        var starColor = colorsData.GetColors(stars);
        starsLayout.SetStarHolesColors(starColor.holeColor);
        starsLayout.SetStarShadowsColors(starColor.shadowColor);

        description.SetWinDescription(stars);
    }

    void ShowStars()
    {
        StartCoroutine(ShowStars(stars));
        panelAnimation.OnPanelShow.Unregister(ShowStars);
    }

    private IEnumerator ShowStars(int count)
    {
        // One WaitForSeconds instance is reused for every star instead of allocating one per
        // iteration.
        WaitForSeconds waitEnumerator = new WaitForSeconds(betweenStarsTime);

        for (int i = 0; i < count; i++)
        {
            starsLayout.ShowNext();
            // Sounds play in order snd_star_1, snd_star_2 and so on, matching each star's place in
            // the reveal.
            AudioController.instance.Play("snd_star_" + (i + 1));
            yield return waitEnumerator;
        }
    }

    void OnStarVisible()
    {
        visibleStars++;
    }

    private void OnDestroy()
    {
        UI_WinStar.OnStarVisible.Unregister(OnStarVisible);
    }

    public void OnPlayNext()
    {
        AudioController.instance.Play("snd_button");
        GameActions.OnPlayNext.Rise();
    }

    public void OnBackToMenu()
    {
        AudioController.instance.Play("snd_button");
        GameActions.OnBackToMenu.Rise();
    }

    public void OnRestartLevel()
    {
        AudioController.instance.Play("snd_button");
        GameActions.OnRestartLevel.Rise();
    }
}
