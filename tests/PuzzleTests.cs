/*
 * Tests the puzzle, item-slot, timer and level 7 panel scripts by building each one's GameObject
 * tree by hand, setting its public fields, activating it, then driving it through host clicks and
 * simulated time. Make, Board, Balls, Keys and Slot build the trees and return the script; Go
 * activates them; Tap, Play, Pick and Swap act on them; Open, Shown, Z, Y, Ball, Outlined and
 * Plays read the results back. Scripts are built inactive, so each test must set its fields before
 * calling Go. Progress is saved in PlayerPrefs, which the tests read and also preset to check what
 * a script restores on startup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 15-26: the puzzles, item slots, timed triggers and level 7 panels, each built as its
/// close-up prefab would hold it, then tapped through the engine's click.
/// </summary>
public class PuzzleTests : GameTest
{
    /// <summary>
    /// The HUD tip that the key holder tests expect when a key is tapped while another key is
    /// already out of the holder.
    /// </summary>
    const string Tip6 = "You can only take one key at a time.";
    // Dial, tap (R = btn/Rotate, M = btn/move) pairs that solve g6_game_2 from its starting layout.
    const string Solution = "1R3R1M2R2M4R4M1R3M3R3R1R1M2R2R2M1R1R1R1R4R4R4M3M1M4R4R4R4R2R2R2R2R2R2R3R3R3R3R3R3R";

    // The scene object the item slots tell about each placed item.
    class SceneObj : MonoBehaviour
    {
        /// <summary>
        /// Nothing here calls this directly. The slots reach it through callUseItemMethod =
        /// "onPut", and the tests then look for its "onPut &lt;item&gt;" log line.
        /// </summary>
        void onPut(string item)
        {
            Debug.Log("onPut " + item);
        }
    }

    // A puzzle under Root, built inactive with these children; its 完成后要打开的OBJ waits hidden.
    T Make<T>(string name, params string[] children) where T : baseGuizi
    {
        GameObject go = Node(Root, name);
        // The node is deactivated before AddComponent, so Unity holds back the new script's Awake
        // and OnEnable until Go activates it. This leaves the test time to fill in public fields
        // such as answers and counts first.
        go.SetActive(false);
        foreach (string c in children)
        {
            Node(go.transform, c);
        }
        // The children are created before the script is added, so every path the script looks up
        // already exists when it starts.
        T p = go.AddComponent<T>();
        p.完成后要打开的OBJ = Node(Root, name + "Done");
        // The completion object starts hidden, so Open reads false until the puzzle itself shows
        // it.
        p.完成后要打开的OBJ.SetActive(false);
        return p;
    }

    static void Go(params MonoBehaviour[] scripts)
    {
        foreach (MonoBehaviour s in scripts)
        {
            s.gameObject.SetActive(true);
        }
        // All scripts passed in are activated before this single host step, so they start together
        // and any startup work is done before the first tap.
        UnityHost.Frame();
    }

    static bool Open(baseGuizi p)
    {
        // Every solve check in these tests comes down to this one flag.
        return p.完成后要打开的OBJ.activeSelf;
    }

    static void Tap(Component p, string path)
    {
        // The path is relative to the given component, for example "op/1", "btn/Rotate" or
        // "key/k0".
        UnityHost.Click(p.transform.Find(path));
    }

    static bool Shown(Component p, string path)
    {
        return p.transform.Find(path).gameObject.activeSelf;
    }

    static float Z(Component p, string path)
    {
        // localEulerAngles reports z in the 0 to 360 range, so a dial that has made a full turn in
        // either direction reads 0.
        return p.transform.Find(path).localEulerAngles.z;
    }

    static float Y(Component p, string path)
    {
        return p.transform.Find(path).localPosition.y;
    }

    static int Plays(string clip)
    {
        // This is an exact match on the whole log line, so counting "shot" does not also pick up
        // "shot1" plays.
        return UnityHost.Log.FindAll(l => l == "AudioSource.PlayOneShot " + clip).Count;
    }

    // A tile board: each tile gets a face (Image, outline) for every number it can hold.
    T Board<T>(string name, string tiles, string faces) where T : baseGuizi
    {
        T p = Make<T>(name);
        foreach (string t in tiles.Split(','))
        {
            foreach (string f in faces.Split(','))
            {
                // Every tile gets one face node per possible number. Shown tells which face is
                // visible, and the enabled flag of the face's _2dxFX_Outline is how these tests
                // see the selection.
                Node(p.transform, t + "/" + f, typeof(Image), typeof(_2dxFX_Outline));
            }
        }
        return p;
    }

    static bool Outlined(Component p, string tile, string face)
    {
        return p.transform.Find(tile + "/" + face).GetComponent<_2dxFX_Outline>().enabled;
    }

    // Taps a then b: tile a goes from face before to face after, b takes before, outlines go off.
    static void Swap(baseGuizi p, string a, string b, string before, string after)
    {
        // Tapping a selects it and tapping b then trades their faces. The last assert checks that
        // tile a's selection outline is off once the swap is done.
        Tap(p, a);
        Tap(p, b);
        Assert.True(Shown(p, a + "/" + after));
        Assert.False(Shown(p, a + "/" + before));
        Assert.True(Shown(p, b + "/" + before));
        Assert.False(Outlined(p, a, after));
    }

    // Ball-and-dial puzzle as its prefab holds it.
    g6_game_2 Balls()
    {
        List<string> c = new List<string> { "btn/Rotate", "btn/move" };
        for (int i = 1; i <= 4; i++)
        {
            // Each of the four dials has a select button, a rotating plate (zp), a selection
            // marker (sele) and a ball under itemRoot. The ball's localPosition is where the tests
            // check that ball.
            c.AddRange(new[] { "btn/" + i, "zp/" + i, "sele/" + i, "itemRoot/" + i });
        }
        return Make<g6_game_2>("g6_game_2", c.ToArray());
    }

    static void Play(g6_game_2 g, string moves)
    {
        // Moves come in two-character pairs. For example, "2R" taps btn/2 and then btn/Rotate,
        // while "1M" taps btn/1 and then btn/move.
        for (int i = 0; i < moves.Length; i += 2)
        {
            Tap(g, "btn/" + moves[i]);
            Tap(g, moves[i + 1] == 'R' ? "btn/Rotate" : "btn/move");
            // After each pair, 0.3 s of simulated time passes so the rotation or ball move can
            // finish before the next pair is tapped.
            UnityHost.Run(0.3f);
        }
    }

    static Vector3 Ball(g6_game_2 g, int i)
    {
        return g.transform.Find("itemRoot/" + i).localPosition;
    }

    // Key holder of level 7, scene 2: nine slots k0..k8, each with its key and the item that flies.
    g7_gameKey Keys()
    {
        g7_gameKey k = Make<g7_gameKey>("keys");
        // These are the level and scene numbers that the saved keys g7_k<i>_get and g7_s2_k<i>_put
        // in the key tests belong to.
        k.LevelInGame = 7;
        k.sceneInGame = 2;
        for (int i = 0; i < 9; i++)
        {
            // Every key is built hidden, so which keys show after Go comes from the script and its
            // saved state. The item node is an Image for the flying item.
            Node(k.transform, "key/k" + i + "/key").SetActive(false);
            Node(k.transform, "key/k" + i + "/item", typeof(Image));
        }
        return k;
    }

    // An item slot of level 5, scene 3: click, itemRoot with a hidden child per item, the "scene" object.
    T Slot<T>(string name, params string[] items) where T : baseGuizi
    {
        T s = Make<T>(name, "click");
        foreach (string i in items)
        {
            // Each item child starts hidden. It shows once that item is placed, or at startup when
            // its g5_s3_<item>_put key is already saved.
            Node(s.transform, "itemRoot/" + i).SetActive(false);
        }
        s.LevelInGame = 5;
        s.sceneInGame = 3;
        // "scene" is the name of the SceneObj node that the slot tests create, so placed items
        // reach its onPut.
        s.CallObjName = "scene";
        return s;
    }

    // Picks the item up (saved, into the bag) and selects its row.
    Transform Pick(string item)
    {
        // GetItem puts the item in the bag and saves it. onSelectItem then selects that row, as a
        // player tap would, so the next slot click uses this item.
        uiManager.instance.GetItem(null, item);
        gameSceneManager.instance.onSelectItem(RowOf(item).gameObject);
        return RowOf(item);
    }

    // A level 7 ending prefab with its script and the children it looks up.
    static void Ending(string name, Type script)
    {
        GameObject p = Prefab("Prefabs/public/" + name, "Text", "Text1");
        // The Image starts fully transparent, and Job24 expects it at alpha 1 once the ending has
        // run.
        Node(p.transform, "Image", typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Node(p.transform, "leave", typeof(Image)).SetActive(false);
        // The script is added last, to the prefab registered under Prefabs/public, so copies
        // loaded later by PanelManager or Opened carry it.
        p.AddComponent(script);
    }

    [Fact]
    public void Job15_TileSwapPuzzles()
    {
        pingtuOP a = Board<pingtuOP>("a", "1,2", "1,2");
        a.ansStr = "2,1";
        pingtuOP_1 b = Board<pingtuOP_1>("b", "2,5", "1,8");
        b.ansStr = "0,1,0,0,8";
        g6_fanzhiFaMa c = Board<g6_fanzhiFaMa>("c", "1,2", "1,2");
        c.ansStr = "2,1";
        Go(a, b, c);
        foreach (baseGuizi p in new baseGuizi[] { a, b, c })
        {
            // Boards a and c work on tile 1, which starts on face 1. Board b has tiles 2 and 5,
            // and tile 2 starts on face 8.
            string t = p == b ? "2" : "1";
            string face = p == b ? "8" : "1";
            Assert.True(Shown(p, t + "/" + face));
            Tap(p, t);
            Assert.True(Outlined(p, t, face));
            // Tapping the selected tile a second time turns its outline off again, and it does not
            // count as a swap.
            Tap(p, t);
            Assert.False(Outlined(p, t, face));
            Assert.False(Open(p));
            // For b, the swap leaves tile 2 on face 1 and tile 5 on face 8. Board b is tested
            // against ansStr "0,1,0,0,8", and a and c against "2,1", and each of these opens right
            // after its single swap.
            Swap(p, t, p == b ? "5" : "2", face, p == b ? "1" : "2");
            Assert.True(Open(p));
        }
    }

    [Fact]
    public void Job16_DialPuzzle()
    {
        pic_ro p = Make<pic_ro>("dials", "1", "2", "3");
        p.btnCount = 2;
        p.jiaodu = 90;
        p.star2 = 1;
        p.a1 = 2;
        p.a2 = 2;
        p.a3 = 1;
        Go(p);
        // star2 = 1 with jiaodu 90 means dial 2 starts one step in, at 90°.
        Assert.Equal(90f, Z(p, "2"));
        Tap(p, "1");
        UnityHost.Run(0.3f);
        Assert.Equal(90f, Z(p, "1"));
        Assert.False(Open(p));
        // After this second tap dial 1 is at step 2 (a1). Dial 2's tap takes it from step 1 to
        // step 2 (a2), so the puzzle opens without waiting.
        Tap(p, "1");
        // Dial 3 is past btnCount and does not count.
        Tap(p, "2");
        Assert.True(Open(p));
        p.完成后要打开的OBJ.SetActive(false);
        // Once solved, the dials ignore taps: dial 1 stays at 180 and the puzzle does not open
        // again. Only the three taps before the solve played btnCommon.
        Tap(p, "1");
        UnityHost.Run(0.3f);
        Assert.Equal(180f, Z(p, "1"));
        Assert.Equal(180f, Z(p, "2"));
        Assert.False(Open(p));
        Assert.Equal(3, Plays("btnCommon"));
    }

    [Fact]
    public void Job17_LeverPuzzle()
    {
        pic_UP_Down_move m = Make<pic_UP_Down_move>("levers", "op/1", "op/2");
        m.btnCount = 2;
        m.levelCount = 3;
        m.targetPos2 = 10;
        m.targetPos3 = 20;
        m.ans1 = 1;
        m.ans2 = 2;
        Go(m);
        // With levelCount 3 the lever has levels 0, 1 and 2, and targetPos2 and targetPos3 give
        // the y values 10 and 20 for levels 1 and 2.
        Tap(m, "op/1");
        UnityHost.Run(0.4f);
        Assert.Equal(10f, Y(m, "op/1"));
        Assert.False(Open(m));
        Tap(m, "op/2");
        // Two taps take lever 2 to level 2 (ans2) while lever 1 is at level 1 (ans1), and the
        // puzzle opens at once.
        Tap(m, "op/2");
        Assert.True(Open(m));
        m.完成后要打开的OBJ.SetActive(false);
        // Taps after the solve are ignored, so both levers keep their positions.
        Tap(m, "op/1");
        UnityHost.Run(0.4f);
        Assert.Equal(10f, Y(m, "op/1"));
        Assert.Equal(20f, Y(m, "op/2"));
        Assert.False(Open(m));
    }

    [Fact]
    public void Job18_BallAndDialPuzzle()
    {
        g6_game_2 g = Balls();
        Go(g);
        Play(g, Solution.Substring(0, 2));
        Assert.True(Shown(g, "sele/1"));
        // Selecting dial 1 shows its marker, and one rotation leaves the plate reading 315° in the
        // 0 to 360 range.
        Assert.Equal(315f, Z(g, "zp/1"));
        // Ball 4 rode along from spot 5 to spot 6 of dial 1.
        Assert.Equal(new Vector3(-172, 116, 0), Ball(g, 4));
        Play(g, Solution.Substring(2));
        // The last move's 0.3 s wait is not enough: the puzzle opens only after one more 0.3 s.
        Assert.False(Open(g));
        UnityHost.Run(0.3f);
        Assert.True(Open(g));
        // Solved spots: ball 1 on dial 1 slides left, ball 4 on dial 4 right.
        Assert.Equal(-232f - 124, Ball(g, 1).x);
        Assert.Equal(188f + 124, Ball(g, 4).x);
        float z = Z(g, "zp/1");
        // After solving, even selecting a dial is ignored: the marker stays hidden and the plate
        // keeps its angle.
        Play(g, "1R");
        Assert.False(Shown(g, "sele/1"));
        Assert.Equal(z, Z(g, "zp/1"));
    }

    [Fact]
    public void Job19_KnobPuzzle()
    {
        g7_tiaojiewyj k = Make<g7_tiaojiewyj>("knob", "btn");
        Image image = Node(k.transform, "item", typeof(Image)).GetComponent<Image>();
        for (int j = 1; j <= 3; j++)
        {
            Node(k.transform, "item/" + j);
        }
        Go(k);
        for (int i = 1; i <= 4; i++)
        {
            Assert.False(Open(k));
            Tap(k, "btn");
            UnityHost.Run(0.3f);
            // Each tap turns the knob by 20° and raises the item image's alpha by 0.2. After tap i
            // only child i-1 shows, so tap 1 shows none and tap 4 shows child 3, and the fourth
            // tap also opens the puzzle.
            Assert.Equal(20f * i, Z(k, "btn"));
            Assert.Equal(0.2f * i, image.color.a);
            for (int j = 1; j <= 3; j++)
            {
                Assert.Equal(j == i - 1, Shown(k, "item/" + j));
            }
        }
        Assert.True(Open(k));
    }

    [Fact]
    public void Job20_KeyHolder()
    {
        Level(7);
        Hud<uiManager>();
        g7_gameKey k = Keys();
        Go(k);
        for (int i = 0; i < 9; i++)
        {
            // Key k1 is the one key the holder keeps hidden at startup with nothing saved.
            Assert.Equal(i != 1, Shown(k, "key/k" + i + "/key"));
        }
        Tap(k, "key/k0");
        Assert.False(Shown(k, "key/k0/key"));
        Assert.Equal(1, PlayerPrefs.GetInt("g7_k0_get"));
        // The key shows up in the bag only after the 1.2 s fly time, but the get flag is saved at
        // the tap.
        UnityHost.Run(1.2f);
        Assert.NotNull(RowOf("k0"));
        Tap(k, "key/k2");
        Assert.True(Shown(k, "key/k2/key"));
        // k0 is still out, so k2 is refused and the tip shows instead.
        Assert.Equal(Tip6, TextOf(Root, "HUD/tip"));
        gameSceneManager.instance.onSelectItem(RowOf("k0").gameObject);
        Tap(k, "key/k0");
        UnityHost.Run(0.6f);
        // Putting k0 back (with its row selected) shows the key, uses up the bag row, saves the
        // put flag and clears the get flag, so k2 can then be taken.
        Assert.True(Shown(k, "key/k0/key"));
        Assert.Null(RowOf("k0"));
        Assert.Equal(1, PlayerPrefs.GetInt("g7_s2_k0_put"));
        Assert.Equal(0, PlayerPrefs.GetInt("g7_k0_get"));
        Tap(k, "key/k2");
        Assert.False(Shown(k, "key/k2/key"));
        Assert.Equal(1, PlayerPrefs.GetInt("g7_k2_get"));
    }

    [Fact]
    public void Job21_ItemSlots()
    {
        Level(5);
        Hud<uiManager>();
        // "scene" and the two endings are set up first, because the slots and g7_putItem_op look
        // them up when used.
        Node(null, "scene", typeof(SceneObj));
        Ending("ShotOver", typeof(g7_shotOverPanel));
        Ending("jiezhiOver", typeof(g7_jiezhiOverPanel));
        putItem_op a = Slot<putItem_op>("slotA", "a", "b");
        a.useItems = "a,b";
        a.callUseItemMethod = "onPut";
        a.putFlyAnim = true;
        g7_putItem_op g = Slot<g7_putItem_op>("slotG", "g7_qiang", "g_jiezhi");
        g.useItems = "g7_qiang,g_jiezhi";
        g.callUseItemMethod = "onPut";
        g.animPut = true;
        g.不销毁道具 = true;
        putItem_op_2C1 c = Slot<putItem_op_2C1>("slotC", "x");
        c.useItem1 = "c1";
        c.useItem2 = "c2";
        c.callUseItemMethod = "onPut";
        c.overShowOBJ1 = Node(Root, "c1Done");
        c.overShowOBJ2 = Node(Root, "c2Done");
        c.overShowOBJ1.SetActive(false);
        c.overShowOBJ2.SetActive(false);
        Go(a, g, c);

        // putItem_op: the item flies in, then shows; both placed opens it.
        Pick("a");
        Tap(a, "click");
        // With putFlyAnim on, the item stays hidden while it flies and only shows after 0.6 s. It
        // is saved, passed to onPut and taken from the bag right away.
        Assert.False(Shown(a, "itemRoot/a"));
        Assert.Equal(1, PlayerPrefs.GetInt("g5_s3_a_put"));
        Assert.True(Logged("onPut a"));
        Assert.Null(RowOf("a"));
        UnityHost.Run(0.6f);
        Assert.True(Shown(a, "itemRoot/a"));
        Assert.False(Open(a));
        Pick("b");
        Tap(a, "click");
        UnityHost.Run(0.6f);
        Assert.True(Open(a));

        // g7_putItem_op: the gun and the ring open their endings; kept items stay in the bag.
        Pick("g7_qiang");
        Tap(g, "click");
        // The gun opens the ShotOver ending at once. With 不销毁道具 set, it stays in the bag.
        Assert.NotNull(Opened("ShotOver"));
        Assert.True(Shown(g, "itemRoot/g7_qiang"));
        Assert.NotNull(RowOf("g7_qiang"));
        Assert.Equal(1, PlayerPrefs.GetInt("g5_s3_g7_qiang_put"));
        Assert.False(Open(g));
        Pick("g_jiezhi");
        Tap(g, "click");
        Assert.NotNull(Opened("jiezhiOver"));
        Assert.True(Logged("onPut g_jiezhi"));
        UnityHost.Run(0.3f);
        // With animPut on, the completion object appears between 0.3 s and 0.6 s after the second
        // item.
        Assert.False(Open(g));
        UnityHost.Run(0.3f);
        Assert.True(Open(g));

        // putItem_op_2C1: one item fills the slot and opens the object for that item.
        Pick("c2");
        Tap(c, "click");
        // Either of the two items fills the slot. c2 opens overShowOBJ2 only, and its placement is
        // recorded through SQLManager rather than only checked through PlayerPrefs.
        Assert.True(Shown(c, "itemRoot/x"));
        Assert.True(c.overShowOBJ2.activeSelf);
        Assert.False(c.overShowOBJ1.activeSelf);
        Assert.True(SQLManager.GetInstance().GetPutItemState("c2", 5, 3));
        Assert.True(Logged("onPut c2"));
        Assert.Null(RowOf("c2"));

        // Without its scene object a slot still takes, saves and uses up the item.
        putItem_op m = Slot<putItem_op>("slotM", "m");
        g7_putItem_op n = Slot<g7_putItem_op>("slotN", "n");
        m.useItems = "m";
        n.useItems = "n";
        // "gone" names no object in the scene.
        m.CallObjName = n.CallObjName = "gone";
        m.callUseItemMethod = n.callUseItemMethod = "onPut";
        Go(m, n);
        Pick("m");
        Tap(m, "click");
        Pick("n");
        Tap(n, "click");
        Assert.True(Open(m));
        Assert.True(Open(n));
        Assert.Null(RowOf("m"));
        Assert.Null(RowOf("n"));
        Assert.Equal(1, PlayerPrefs.GetInt("g5_s3_n_put"));
    }

    [Fact]
    public void Job22_TimedTriggers()
    {
        playani p = Make<playani>("ani");
        // p plays its sound when enabled and opens 1 s later. gated checks "gate", which this test
        // never creates, and it never opens. The awake variant, with the same check, still plays
        // shot1 and opens after 0.5 s.
        p.time = 1;
        p.hasVoide = true;
        p.voideName = "shot";
        playani gated = Make<playani>("gated");
        gated.time = 0.5f;
        gated.checkTrans1 = "gate";
        gated.checkbool1 = "ok";
        playani_awake w = Make<playani_awake>("awake");
        w.time = 0.5f;
        w.checkTrans1 = "gate";
        w.checkbool1 = "ok";
        w.hasVoide = true;
        w.voideName = "shot1";
        Go(p, gated, w);
        Assert.Equal(1, Plays("shot"));
        Assert.Equal(1, Plays("shot1"));
        UnityHost.Run(0.6f);
        Assert.True(Open(w));
        Assert.False(Open(p));
        UnityHost.Run(0.5f);
        Assert.True(Open(p));
        Assert.False(Open(gated));
        // Each enable starts the timer again.
        p.完成后要打开的OBJ.SetActive(false);
        p.gameObject.SetActive(false);
        // Turning the object off and back on plays the sound again and restarts the 1 s count: it
        // is still closed at 0.9 s and open by 1.1 s.
        p.gameObject.SetActive(true);
        Assert.Equal(2, Plays("shot"));
        UnityHost.Run(0.9f);
        Assert.False(Open(p));
        UnityHost.Run(0.2f);
        Assert.True(Open(p));
    }

    [Fact]
    public void Job23_Level6Setup()
    {
        Node(null, "g6", typeof(g6_game_1));
        // Creating the level 6 component is enough to write this PlayerPrefs entry; no frame is
        // run first.
        Assert.Equal("g6_gem1,null", PlayerPrefs.GetString("g6_s4_g6_s4_1_canGet_putop_1_canGet"));
    }

    [Fact]
    public void Job24_Level7Endings()
    {
        Hud<uiManager>();
        Ending("ShotOver", typeof(g7_shotOverPanel));
        Ending("jiezhiOver", typeof(g7_jiezhiOverPanel));
        List<Transform> panels = new List<Transform>();
        foreach (string name in new[] { "ShotOver", "jiezhiOver" })
        {
            // The key is deleted before each load so the assert shows that each ending sets it by
            // itself.
            PlayerPrefs.DeleteKey("isPassOver_7");
            panels.Add(((GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/" + name, Root)).transform);
            UnityHost.Frame();
            Assert.Equal(1, PlayerPrefs.GetInt("isPassOver_7"));
        }
        // Both endings play shot1 on load and shot about 1.1 s later.
        Assert.Equal(2, Plays("shot1"));
        UnityHost.Run(1.1f);
        Assert.Equal(2, Plays("shot"));
        // At 3.9 s the leave button is still hidden, and by 4.3 s both endings show it with the
        // image fully opaque.
        UnityHost.Run(2.8f);
        Assert.False(Shown(panels[1], "leave"));
        UnityHost.Run(0.4f);
        foreach (Transform p in panels)
        {
            Assert.True(Shown(p, "leave"));
            Assert.Equal(1f, p.Find("Image").GetComponent<Image>().color.a);
        }
        Assert.Equal("You finally escaped!", TextOf(Root, "HUD/tip"));
        // Leave does nothing until the ad script exists.
        UnityHost.Click(panels[0].Find("leave"));
        Assert.Null(UnityHost.LoadedLevel);
        ad_script.GetInstance();
        foreach (Transform p in panels)
        {
            // Each leave click sets cur_level to 122 and loads "loading". The level is reset
            // before each click so every panel is checked on its own.
            GameManager.cur_level = 7;
            UnityHost.LoadedLevel = null;
            UnityHost.Click(p.Find("leave"));
            Assert.Equal(122, GameManager.cur_level);
            Assert.Equal("loading", UnityHost.LoadedLevel);
        }
        Assert.Equal(2, Count("ad_script.hiedBanner"));
    }

    [Fact]
    public void Job25_Level7Timers()
    {
        Hud<uiManager>();
        GameObject l = Node(Root, "loding", typeof(g7_loding));
        GameObject q = Node(Root, "qu", typeof(g7_zuodianti_qu));
        UnityHost.Frame();
        // The tip shows after one frame. "loding" destroys itself between 3.9 s and 4.1 s, and
        // "qu" between 7.8 s and 8.2 s.
        Assert.Equal("My head hurts... Where am I?", TextOf(Root, "HUD/tip"));
        UnityHost.Run(3.9f);
        // Unity's overloaded == makes a destroyed object compare equal to null, which is how these
        // asserts see the destroy.
        Assert.True(l != null);
        UnityHost.Run(0.2f);
        Assert.True(l == null);
        UnityHost.Run(3.7f);
        Assert.True(q != null);
        UnityHost.Run(0.4f);
        Assert.True(q == null);
    }

    [Fact]
    public void Job26_PanelOnEnable()
    {
        Prefab("Prefabs/public/tipPanel");
        GameObject s = Node(null, "show");
        s.SetActive(false);
        s.AddComponent<G7_showPanel>().planelName = "tipPanel";
        s.SetActive(true);
        Assert.NotNull(Opened("tipPanel"));
        // Every enable opens a new copy, so two enables leave two tipPanel children under Root.
        s.SetActive(false);
        s.SetActive(true);
        int n = 0;
        for (int i = 0; i < Root.childCount; i++)
        {
            n += Root.GetChild(i).name == "tipPanel" ? 1 : 0;
        }
        Assert.Equal(2, n);
    }

    [Fact]
    public void Faults_WrongAnswersDoNotOpen()
    {
        // Tile boards whose answer is the starting layout: a swap breaks it, swapping back opens.
        pingtuOP a = Board<pingtuOP>("a", "1,2", "1,2");
        // ansStr equals each board's start layout, so the boards open only once the swap is
        // undone. Board b starts with tile 2 on face 8, tile 3 on face 5 and tile 5 on face 1.
        a.ansStr = "1,2";
        pingtuOP_1 b = Board<pingtuOP_1>("b", "2,3,5", "1,5,8");
        b.ansStr = "0,8,0,0,1";
        g6_fanzhiFaMa c = Board<g6_fanzhiFaMa>("c", "1,2", "1,2");
        c.ansStr = "1,2";
        pic_ro d = Make<pic_ro>("dials", "1", "2");
        d.btnCount = 2;
        d.jiaodu = 90;
        d.a1 = 1;
        d.a2 = 1;
        pic_UP_Down_move m = Make<pic_UP_Down_move>("levers", "op/1", "op/2");
        m.btnCount = 2;
        m.levelCount = 3;
        m.ans1 = 1;
        m.ans2 = 1;
        Go(a, b, c, d, m);
        foreach (baseGuizi p in new baseGuizi[] { a, b, c })
        {
            string t = p == b ? "2" : "1";
            string o = p == b ? "5" : "2";
            Tap(p, t);
            Tap(p, o);
            Assert.False(Open(p));
            Tap(p, t);
            Tap(p, o);
            Assert.True(Open(p));
        }
        // pingtuOP_1 swaps neighbours only: tile 5 is not next to tile 3 and takes the selection.
        Tap(b, "3");
        Tap(b, "5");
        Assert.True(Shown(b, "3/5"));
        Assert.True(Shown(b, "5/1"));
        Assert.True(Outlined(b, "5", "1"));
        Assert.False(Outlined(b, "3", "5"));
        // With a1 = a2 = 1, one tap on dial 1 leaves dial 2 at step 0. With ans1 = ans2 = 1, one
        // tap leaves lever 2 at level 0. Neither puzzle opens.
        Tap(d, "1");
        Tap(m, "op/1");
        Assert.False(Open(d));
        Assert.False(Open(m));
    }

    [Fact]
    public void Faults_DialWrapsAtFullTurn()
    {
        pic_ro p = Make<pic_ro>("d45", "1");
        p.btnCount = 1;
        p.jiaodu = 45;
        // The dials start at 7 × 45 = 315 and 2 × -120 = -240. One tap brings each to 360 or -360,
        // which the test expects to wrap to step 0 and match the answer left at its default.
        p.star1 = 7;
        pic_ro n = Make<pic_ro>("dneg", "1");
        n.btnCount = 1;
        n.jiaodu = -120;
        n.star1 = 2;
        Go(p, n);
        Assert.False(Open(p));
        Tap(p, "1");
        Tap(n, "1");
        UnityHost.Run(0.3f);
        Assert.True(Open(p));
        Assert.True(Open(n));
        Assert.Equal(0f, Z(p, "1"));
        Assert.Equal(0f, Z(n, "1"));
    }

    [Fact]
    public void Faults_LeverBouncesAtBothEnds()
    {
        pic_UP_Down_move m = Make<pic_UP_Down_move>("bounce", "op/1");
        m.btnCount = 1;
        m.levelCount = 3;
        m.targetPos2 = 10;
        m.targetPos3 = 20;
        m.ans1 = 5;
        Go(m);
        List<float> ys = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            Tap(m, "op/1");
            UnityHost.Run(0.4f);
            ys.Add(Y(m, "op/1"));
        }
        // The lever goes up to level 2, then back down to 0, then up again, so its y values go 10,
        // 20, 10, 0, 10, 20.
        Assert.Equal(new List<float> { 10, 20, 10, 0, 10, 20 }, ys);
    }

    [Fact]
    public void Faults_BallMovesBlocked()
    {
        g6_game_2 g = Balls();
        Go(g);
        // No dial selected: rotate and move do nothing.
        Tap(g, "btn/Rotate");
        Tap(g, "btn/move");
        UnityHost.Run(0.3f);
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(0f, Z(g, "zp/" + i));
            Assert.Equal(Vector3.zero, Ball(g, i));
        }
        // Dial 3 at step 0: ball 4 stays on spot 6 of dial 1.
        Play(g, "1R1M");
        Assert.Equal(new Vector3(-172, 116, 0), Ball(g, 4));
        // Ball 2 (dial 2, spot 8) and ball 4 (dial 1, spot 4) each block the other's target spot.
        Play(g, "2R1R1R1R1R1R1R2M");
        Assert.Equal(new Vector3(68, 176, 0), Ball(g, 2));
        Play(g, "1M");
        Assert.Equal(new Vector3(-112, 176, 0), Ball(g, 4));
    }

    [Fact]
    public void Faults_ItemSlotsRefuseWrongOrBlockedUse()
    {
        Level(5);
        Hud<uiManager>();
        Node(null, "scene", typeof(SceneObj));
        // The gate prefab's "ok" child starts hidden, so every slot's check on gate/ok fails until
        // the test shows it.
        Node(Prefab("Prefabs/level5/gate").transform, "ok").SetActive(false);
        putItem_op a = Slot<putItem_op>("slotA", "a");
        a.useItems = "a";
        g7_putItem_op g = Slot<g7_putItem_op>("slotG", "a");
        g.useItems = "a";
        putItem_op_2C1 c = Slot<putItem_op_2C1>("slotC", "x");
        c.useItem1 = "a";
        c.useItem2 = "b";
        int clicks = 0;
        int blocked = 0;
        a.clickEvent += () => clicks++;
        g.clickEvent += () => clicks++;
        c.clickEvent += () => clicks++;
        a.cantOPEvent += () => blocked++;
        g.cantOPEvent += () => blocked++;
        c.cantOPEvent += () => blocked++;
        a.callUseItemMethod = "onPut";
        g.callUseItemMethod = "onPut";
        c.callUseItemMethod = "onPut";
        baseGuizi[] slots = { a, g, c };
        foreach (baseGuizi s in slots)
        {
            s.checkTrans1 = "gate";
            s.checkbool1 = "ok";
        }
        Go(a, g, c);
        Transform gate = gameSceneManager.instance.showPanel("gate").transform;
        // There are three passes over the three slots. Tapping with no item and with "z", which no
        // slot uses, counts as a plain click (6 in all). Tapping with "a" is blocked by the closed
        // gate (3 in all), so nothing is saved, called or used up.
        foreach (string item in new[] { null, "z", "a" })
        {
            if (item != null)
            {
                Pick(item);
            }
            foreach (baseGuizi s in slots)
            {
                Tap(s, "click");
            }
        }
        // Nothing and "z" go to clickEvent; "a" is blocked by the closed gate.
        Assert.Equal(6, clicks);
        Assert.Equal(3, blocked);
        Assert.False(PlayerPrefs.HasKey("g5_s3_a_put"));
        Assert.False(Logged("onPut"));
        Assert.NotNull(RowOf("a"));
        Assert.False(Shown(a, "itemRoot/a"));
        Assert.False(Shown(c, "itemRoot/x"));
        // Once "ok" shows, the same "a", still selected in the bag, is accepted by slot G, which
        // opens, saves and uses up the item.
        gate.Find("ok").gameObject.SetActive(true);
        Tap(g, "click");
        Assert.True(Open(g));
        Assert.Equal(1, PlayerPrefs.GetInt("g5_s3_a_put"));
        Assert.Null(RowOf("a"));
    }

    [Fact]
    public void Faults_SavedStateRestoredOnStart()
    {
        Level(7);
        Hud<uiManager>();
        Node(null, "scene", typeof(SceneObj));
        // This saved key belongs to level 5, scene 3, as every Slot is set up. Both slot kinds
        // read it at startup and show item a, but not b.
        PlayerPrefs.SetInt("g5_s3_a_put", 1);
        // Key k3 was taken and is still out; k4 was taken and put back.
        PlayerPrefs.SetInt("g7_k3_get", 1);
        PlayerPrefs.SetInt("g7_k4_get", 1);
        PlayerPrefs.SetInt("g7_s2_k4_put", 1);
        putItem_op a = Slot<putItem_op>("slotA", "a", "b");
        a.useItems = "a,b";
        g7_putItem_op g = Slot<g7_putItem_op>("slotG", "a", "b");
        g.useItems = "a,b";
        g7_gameKey k = Keys();
        Go(a, g, k);
        foreach (baseGuizi s in new baseGuizi[] { a, g })
        {
            Assert.True(Shown(s, "itemRoot/a"));
            Assert.False(Shown(s, "itemRoot/b"));
        }
        // k3 was taken and never put back, so it stays hidden. k4 has a put flag, so it shows
        // again.
        Assert.False(Shown(k, "key/k3/key"));
        Assert.True(Shown(k, "key/k4/key"));
        // A key is already out: a second one is not given, tip 6 shows instead.
        Tap(k, "key/k0");
        Assert.True(Shown(k, "key/k0/key"));
        // The refused tap saves nothing: no get key is written for k0.
        Assert.False(PlayerPrefs.HasKey("g7_k0_get"));
        Assert.Equal(Tip6, TextOf(Root, "HUD/tip"));
    }
}
