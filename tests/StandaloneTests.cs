/*
 * Tests for the TextMeshPro sample scripts (the dropdown report and the phone-number and digit
 * input validators) and for small scene helpers: list demos, a trigger list, a raycasting lifter,
 * drifting UI images, a scrollbar-driven list and a particle sorting layer. Most tests start with
 * Engine.Reset, put the component on a new GameObject with Place, step frames with Engine.Frame or
 * Engine.Run, and check both the resulting state and that Engine.Exceptions stays empty. The
 * validator tests call Validate directly and do not step frames.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

// Job 29 (TextMeshPro samples) and job 31 (helpers placed in scenes).
public class StandaloneTests
{
    /// <summary>
    /// The wire callback runs inside the same Engine.Build callback as AddComponent, so references
    /// and fields are set as part of building the object.
    /// </summary>
    static T Place<T>(string name, Action<T> wire = null) where T : Component
    {
        T c = null;
        Engine.Build(() => { c = new GameObject(name).AddComponent<T>(); wire?.Invoke(c); });
        return c;
    }

    static TMP_Dropdown Dropdown(bool placeholder)
    {
        var d = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        d.options = new[] { "A", "B", "C" }.Select(s => new TMP_Dropdown.OptionData(s)).ToList();
        // A value of -1 means nothing is picked yet. The first click's error message depends on
        // this.
        if (placeholder) { d.placeholder = new GameObject("Placeholder").AddComponent<TextMeshProUGUI>(); d.value = -1; }
        return d;
    }

    // Job 29: the sample's button reports both dropdowns, or the error while the placeholder one has no pick.
    [Fact]
    public void DropdownSample_ReportsBothValues_OrErrorWhileNothingPicked()
    {
        Engine.Reset();
        TextMeshProUGUI text = null; TMP_Dropdown without = null, with = null; Button button = null;
        Place<DropdownSample>("DropdownSample", s =>
        {
            text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
            without = Dropdown(false); with = Dropdown(true);
            MiscScene.Wire(s, "text", text);
            MiscScene.Wire(s, "dropdownWithoutPlaceholder", without);
            MiscScene.Wire(s, "dropdownWithPlaceholder", with);
            button = new GameObject("Button").AddComponent<Button>();
            button.onClick.AddListener(s.OnButtonClick);
        });
        Engine.Frame();
        PointerHost.Click(button.gameObject);
        Assert.Equal("Error: Please make a selection", text.text);

        without.value = 2;
        with.value = 0;
        PointerHost.Click(button.gameObject);
        // The report shows the picked indices, not the option texts: the dropdown without a
        // placeholder comes first, then the one with a placeholder.
        Assert.Equal("Selected values:\n2 - 0", text.text);
        Assert.Empty(Engine.Exceptions);
    }

    static string Type(TMP_InputValidator v, string text, string typed, ref int pos)
    {
        // The text and caret are passed by ref, so each call starts from where the previous call
        // left them. The returned character is ignored here.
        foreach (char ch in typed) v.Validate(ref text, ref pos, ch);
        return text;
    }

    [Fact]
    public void PhoneNumberValidator_FormatsTenDigits_AndIgnoresMore()
    {
        Engine.Reset();
        var v = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        int pos = 0;
        string text = Type(v, "", "1234567890", ref pos);
        // Ten digits plus the four punctuation characters "(", ")", " " and "-" make 14
        // characters, and the caret ends after the last one.
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal(14, pos);
        // An eleventh digit leaves both the text and the caret unchanged.
        Assert.Equal("(123) 456-7890", Type(v, text, "5", ref pos));
        Assert.Equal(14, pos);
        Assert.Contains("Trying to validate...", Debug.Messages);
    }

    // Text missing its punctuation gets it before the digit.
    [Theory]
    [InlineData("(", '1', "(1", 2)]
    [InlineData("(123", '4', "(123) 4", 7)]
    [InlineData("(123)", '4', "(123) 4", 7)]
    [InlineData("(123) 456", '7', "(123) 456-7", 11)]
    public void PhoneNumberValidator_AddsMissingPunctuation(string before, char ch, string after, int caret)
    {
        var v = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        int pos = 0;
        string text = before;
        // An accepted character is returned as it was typed. The caret starts at 0 but ends at the
        // end of the text; for example, "(123" plus '4' becomes "(123) 4" with the caret at 7.
        Assert.Equal(ch, v.Validate(ref text, ref pos, ch));
        Assert.Equal(after, text);
        Assert.Equal(caret, pos);
    }

    [Fact]
    public void DigitValidator_AppendsAtTheEndWhateverTheCaret()
    {
        var v = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        int pos = 0;
        Assert.Equal("129", Type(v, "12", "9", ref pos));
        // The digit is appended at the end of the text, while the caret only moves on by one from
        // 0.
        Assert.Equal(1, pos);
    }

    // Both validators reject the characters either side of '0'..'9' and leave the text as it was.
    [Theory]
    [InlineData(false, '/')]
    [InlineData(true, ':')]
    public void Validators_RejectNonDigits(bool phone, char ch)
    {
        TMP_InputValidator v = phone ? ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>() : ScriptableObject.CreateInstance<TMP_DigitValidator>();
        string text = "(12";
        int pos = 3;
        // A rejected character comes back as char 0.
        Assert.Equal((char)0, v.Validate(ref text, ref pos, ch));
        Assert.Equal("(12", text);
        Assert.Equal(3, pos);
    }

    // Job 31: ListDemo's buttons change the list and its text mirrors it each frame.
    [Fact]
    public void ListDemo_ButtonsEditTheList_TextMirrorsIt()
    {
        Engine.Reset();
        var demo = Place<ListDemo>("ListDemo", d => d.t = new GameObject("Text").AddComponent<Text>());
        Engine.Frame();
        Assert.Contains("===26", Debug.Messages);

        // The fixed seed makes the values Add draws the same on every run.
        Random.InitState(5);
        for (int i = 0; i < 4; i++) demo.Add();
        demo.Sort();
        demo.RemoveAt();
        demo.RemoveLast();
        demo.Reverse();
        Engine.Frame();
        // Four items are added and two are removed, which leaves two. Because the list is sorted
        // and then reversed, it ends in descending order.
        Assert.Equal(2, demo.myList.Count);
        Assert.True(demo.myList[0] >= demo.myList[1] && demo.myList.All(n => n >= 0 && n < 100));
        // The text gets each element followed by a newline on the next frame, so an empty list
        // gives an empty string.
        Assert.Equal(demo.myList[0] + "\n" + demo.myList[1] + "\n", demo.t.text);

        demo.Clear();
        Engine.Frame();
        Assert.Equal("", demo.t.text);
        // Removing from the empty list must not throw, as the exception check below confirms.
        demo.RemoveAt();
        demo.RemoveLast();
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// The collider is solid and there is no rigidbody; the zone's own body is what lets its
    /// trigger see these boxes.
    /// </summary>
    static GameObject Box(string name, string tag, Vector2 at, Vector2 size)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>().size = size;
        return go;
    }

    // Job 31: ListDemo_col keeps enemies and obstacles inside its trigger; the first one is the target, another
    // leaving is taken off the list (its later destroy throws nothing), and the target leaving empties the list.
    [Fact]
    public void ListDemoCol_FirstEnteredIsTarget_OtherLeavingIsDropped_TargetLeavingClearsList()
    {
        Engine.Reset();
        GameObject e1 = null, e2 = null, wall = null;
        var col = Place<ListDemo_col>("Zone", z =>
        {
            z.t = new GameObject("Text").AddComponent<Text>();
            z.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            // With gravity off, the zone's body stays where it was placed while still taking part
            // in trigger contacts.
            z.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            e1 = Box("E1", "Enemy", Vector2.zero, Vector2.one);
        });
        // E1 gets a frame of its own so that it enters first and becomes the target before the
        // others arrive.
        Engine.Frame(0.02f);
        // Rock is Untagged, so it overlaps the zone but is never added to the list.
        Engine.Build(() => { e2 = Box("E2", "Enemy", Vector2.zero, Vector2.one); wall = Box("Wall", "Obstacle", Vector2.zero, Vector2.one); Box("Rock", "Untagged", Vector2.zero, Vector2.one); });
        Engine.Frame(0.02f);
        Assert.Equal(new[] { e1, e2, wall }, col.EnemyList);
        Assert.Equal("最後目標=E1\nE1\nE2\nWall\n", col.t.text);

        // At x = 10 the 1x1 box is clear of the zone, so E2's contact ends.
        e2.transform.position = new Vector3(10, 0, 0);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { e1, wall }, col.EnemyList);
        // E2 has already left the list, so destroying it on the next frame must not throw.
        UnityEngine.Object.Destroy(e2);
        Engine.Frame(0.02f);

        // When the target leaves, the whole list is emptied and lowHpEnemy becomes null. The
        // assertions wait two frames.
        e1.transform.position = new Vector3(10, 0, 0);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        Assert.Empty(col.EnemyList);
        Assert.Null(col.lowHpEnemy);
        Assert.Equal("最後目標=\n", col.t.text);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 31: PlaneRayCast_2D lifts off near ground, tilts toward a side wall's normal, and sinks with nothing below.
    [Fact]
    public void PlaneRayCast2D_LiftsNearGround_TiltsToWall_SinksInTheAir()
    {
        Engine.Reset();
        GameObject ground = null, wall = null;
        var caster = Place<PlaneRayCast_2D>("Caster", p =>
        {
            p.rayLength = 5f;
            p.hit_Layer = ~0;
            p.transform.position = new Vector3(0, 1, 0);
            // The ground's top edge is at y = 0, one unit below the caster. The wall covers x from
            // -2.5 to -1.5, which is beside the caster and within the 5-unit ray.
            ground = Box("Ground", "Untagged", new Vector2(0, -0.5f), new Vector2(10, 1));
            wall = Box("Wall", "Untagged", new Vector2(-2, 1), new Vector2(1, 4));
        });
        Engine.Frame(0.02f);
        // One frame lifts the caster from 1 to 1.1.
        Assert.Equal(1.1f, caster.transform.position.y, 4);
        // The angle is a small tilt of -0.025 rad, read back through eulerAngles as just under 360
        // degrees.
        Assert.Equal(360f - 0.025f * Mathf.Rad2Deg, caster.transform.eulerAngles.z, 2);

        ground.SetActive(false);
        wall.SetActive(false);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // With nothing to hit, two frames take the caster from 1.1 down to 0.9, 0.1 per frame.
        Assert.Equal(0.9f, caster.transform.position.y, 4);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 31: UI_ImageMove switches on the images it drew over 50, drifts them by speed per second, as steady after
    // 100 s as at the start, and wraps at 960.
    [Fact]
    public void UIImageMove_ShowsDrawnImages_DriftsSteadilyAndWraps()
    {
        Engine.Reset();
        Random.InitState(3);
        const int n = 6;
        var move = Place<UI_ImageMove>("Canvas", m =>
        {
            m.canvas_obj = m.gameObject.AddComponent<RectTransform>();
            m.m_RectTransform = Enumerable.Range(0, n).Select(i =>
            {
                var img = new GameObject("Cloud" + i).AddComponent<Image>();
                img.gameObject.SetActive(false);
                return img.GetComponent<RectTransform>();
            }).ToArray();
            // The arrays are left at zero; the assertions below show that the component fills in
            // the probabilities, speeds and positions itself.
            m.speed = new float[n]; m.m_XAxis = new float[n]; m.m_YAxis = new float[n]; m.Probability = new float[n];
        });
        Engine.Frame();
        // An image is active exactly when its drawn probability is over 50. With seed 3, the next
        // two lines show that at least one image is shown and at least one is hidden.
        for (int i = 0; i < n; i++) Assert.Equal(move.Probability[i] > 50, move.m_RectTransform[i].gameObject.activeSelf);
        Assert.Contains(true, move.Probability.Select(p => p > 50));
        Assert.Contains(false, move.Probability.Select(p => p > 50));

        RectTransform rt = move.m_RectTransform[0];
        float x = rt.anchoredPosition.x;
        Engine.Frame();
        // Each frame moves x by speed times deltaTime, while y stays at its drawn m_YAxis value.
        Assert.Equal(x + move.speed[0] * Time.deltaTime, rt.anchoredPosition.x, 3);
        Assert.Equal(move.m_YAxis[0], rt.anchoredPosition.y);
        Engine.Run(100f);
        x = rt.anchoredPosition.x;
        Engine.Frame();
        // After 100 seconds the step per frame is still the same size as at the start.
        Assert.Equal(x + move.speed[0] * Time.deltaTime, rt.anchoredPosition.x, 3);

        // Setting the stored x to the 960 edge makes the next frame reach at least 960, and the
        // frame after that wraps it to -960 plus one step.
        move.m_XAxis[0] = 960f;
        Engine.Frame();
        Assert.True(rt.anchoredPosition.x >= 960f);
        Engine.Frame();
        Assert.Equal(-960f + move.speed[0] * Time.deltaTime, rt.anchoredPosition.x, 3);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 31: the scrollbar's value moves the list 0..380 along x.
    [Fact]
    public void ScrollbarControl_MovesListByScrollbarValue()
    {
        Engine.Reset();
        RectTransform list = null;
        var ctrl = Place<ScrollbarControl>("Scrollbar", c =>
        {
            list = new GameObject("List").AddComponent<RectTransform>();
            list.localPosition = new Vector3(5, 7, 0);
            // The list is moved only through the scrollbar's change event, so setting the value is
            // what triggers ListScroll.
            c.gameObject.AddComponent<Scrollbar>().onValueChanged.AddListener(_ => c.ListScroll(list));
        });
        Engine.Frame();
        ctrl.GetComponent<Scrollbar>().value = 0.5f;
        // A value of 0.5 gives x = 0.5 * 380 = 190, while y = 7 and z = 0 are kept.
        Assert.Equal(new Vector3(190, 7, 0), list.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 31: the particle system's renderer goes on the named sorting layer at Start.
    [Fact]
    public void SetParticleSortingLayer_SetsTheRenderersLayer()
    {
        Engine.Reset();
        // Adding a ParticleSystem also adds its ParticleSystemRenderer, which is what the Start
        // step puts on the named layer.
        var set = Place<SetParticleSortingLayer>("Sparks", s => { s.gameObject.AddComponent<ParticleSystem>(); s.sortingLayerName = "Effects"; });
        // Start runs on this first frame.
        Engine.Frame();
        Assert.Equal("Effects", set.GetComponent<ParticleSystemRenderer>().sortingLayerName);
        Assert.Empty(Engine.Exceptions);
    }
}
