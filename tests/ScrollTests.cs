// FixedScrollRect paging: a 300 px view over 1200 px of content, four pages (normalized 0, 1/3, 2/3, 1). A release
// settles on the nearest page; a short fling moves one page on; SetPosition ignores pages that are not there, and a
// single page.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScrollTests : GameTest
{
    readonly List<(int, int)> changes = new List<(int, int)>();

    FixedScrollRect Pages(bool inertia)
    {
        Host.BeginBuild();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var view = Kit.Obj("Pages", null, true);
        ((RectTransform)view.transform).sizeDelta = new Vector2(300, 100);
        var content = (RectTransform)Kit.Obj("Content", view.transform, true).transform;
        content.sizeDelta = new Vector2(1200, 100);
        content.anchoredPosition = new Vector2(450, 0);      // page 0: left edges together
        var scroll = view.AddComponent<FixedScrollRect>();
        scroll.content = content;
        scroll.vertical = false;
        scroll.inertia = inertia;
        scroll.Set("horizontalSteps", 4).Set("minHorizontalSpeed", 0.001f);
        Host.EndBuild();
        Host.Frame();
        scroll.OnIntValueChanged += (h, v) => changes.Add((h, v));
        return scroll;
    }

    /// <summary>A finger drags the content dx pixels over that many frames and lifts.</summary>
    static void Drag(ScrollRect scroll, float dx, int frames)
    {
        var start = new PointerEventData { position = new Vector2(600, 300) };
        EventSystem.current.Post(() => scroll.OnBeginDrag(start));
        Host.Frame();
        var at = start;
        for (int i = 1; i <= frames; i++)
        {
            var p = at = new PointerEventData { position = start.position + new Vector2(dx * i / frames, 0) };
            EventSystem.current.Post(() => scroll.OnDrag(p));
            Host.Frame();
        }
        EventSystem.current.Post(() => scroll.OnEndDrag(at));
        Host.Run(1.5f);
    }

    [Fact]
    public void AReleaseSettlesOnTheNearestPage()
    {
        var scroll = Pages(false);
        Drag(scroll, -250, 10);                              // 0.28 of the way: page 1 is nearest
        Assert.Equal(1 / 3f, scroll.horizontalNormalizedPosition, 3);
        Assert.Equal(new[] { (1, 0) }, changes);
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void AShortFlingTurnsOnePageAndAShortPushFallsBack(bool inertia, int page)
    {
        var scroll = Pages(inertia);
        Drag(scroll, -100, 3);                               // 0.11 of the way, page 0 still nearest
        Assert.Equal(page, scroll.CurrHorizontalStep);
        Assert.Equal(page / 3f, scroll.horizontalNormalizedPosition, 3);
    }

    [Fact]
    public void SetPositionPastTheLastPageIsIgnored()
    {
        var scroll = Pages(true);
        scroll.SetPosition(4, 1);                            // the carousel's "next" on its last page
        Assert.Equal(0, scroll.CurrHorizontalStep);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
        Assert.Empty(changes);
        scroll.Set("horizontalSteps", 1);                    // a carousel of one page stays put
        scroll.SetPosition(0, 1);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
    }
}
