using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using OBTATIA;
using OBTATIA.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    // The project's helper libraries (OBTATIA tweens and serialization, GeneralExtension, ExtensionMethods, GetRandoms,
    // SaveLoad) and the developer scripts that compute something of the project's own, attached as the player's "add" does.
    public class HelperTests : Harness
    {
        public HelperTests()
        {
            // Animation2D keeps its controller pool in statics; the engine of the previous test destroyed those objects.
            foreach (string name in new[] { "pool", "activeAnimationsTweens" })
            {
                ((List<TweenController>)typeof(Animation2D).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            }
        }

        static T Add<T>() where T : MonoBehaviour
        {
            return (T)Engine.AddScript(typeof(T));
        }

        static List<TweenController> Pool
        {
            get { return (List<TweenController>)typeof(Animation2D).GetField("pool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + " but was " + actual);
        }

        // ---- Animation2D.DoAnimate through TweenController ----

        // Position moves from where it stands to the target in the given time, along the curve (linear here, so
        // half-way at half time), then hands the controller back to the pool.
        [Fact]
        public void DoAnimateReachesTheTargetThenReturnsToThePool()
        {
            Transform t = new GameObject("card").transform;
            Vector3 start = Vector3.zero;
            Vector3 to = new Vector3(4, 2, 1);

            t.DoAnimate(to, Animation2D.AnimationMode.Position, false, 0f, new OBTATIAAnimationCurve(), 1f, Vector3.zero);
            Run(0.5f);
            Near(start + (to - start) * 0.5f, t.position);
            Assert.Empty(Pool);

            Run(0.6f);
            Near(to, t.position);
            TweenController controller = Assert.Single(Pool);
            Assert.False(controller.enabled);
            Assert.Empty(Exceptions);
        }

        // The delay holds the start back; the deviation is added to the start; a repeating tween starts over from that
        // point; StopAndRemoveAllAnimations stops it where it is and the next DoAnimate reuses the pooled controller.
        [Fact]
        public void DoAnimateWithDelayDeviationRepeatAndStop()
        {
            Transform t = new GameObject("chip").transform;
            t.DoAnimate(new Vector3(10, 0, 0), Animation2D.AnimationMode.LocalPosition, true, 1f, null, 1f, new Vector3(2, 0, 0));
            Run(0.9f);
            Assert.Equal(Vector3.zero, t.localPosition);
            Run(0.2f);
            Assert.InRange(t.localPosition.x, 2f, 3.5f);
            Run(1f);
            Assert.InRange(t.localPosition.x, 2f, 3.5f);

            t.StopAndRemoveAllAnimations();
            TweenController controller = Assert.Single(Pool);
            float stopped = t.localPosition.x;
            Run(0.5f);
            Assert.Equal(stopped, t.localPosition.x);

            // Each axis follows its own curve: y's is flat, so only x reaches the target.
            OBTATIAAnimationCurve curves = new OBTATIAAnimationCurve();
            curves.Curve_Y = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            t.DoAnimate(new Vector3(0, 5, 0), Animation2D.AnimationMode.LocalPosition, false, 0f, curves, 0.5f, Vector3.zero);
            Assert.Empty(Pool);
            Run(0.6f);
            Near(Vector3.zero, t.localPosition);
            Assert.Same(controller, Assert.Single(Pool));
            Assert.Empty(Exceptions);
        }

        // ---- xSerialization ----

        // BinaryFormatter with the version binder: a project object and a BCL collection come back equal, also when
        // the stored assembly version of the project differs from the running one.
        [Fact]
        public void BinaryRoundTripsThroughTheVersionBinder()
        {
            TestCase tc = new TestCase { id = "7", kind = "add", arg1 = "2", arg2 = "3", expected = "5" };
            byte[] bytes = xSerialization<TestCase>.Serialize(tc);
            TestCase back = xSerialization<TestCase>.Deserialize(bytes);
            Assert.Equal(new[] { "7", "add", "2", "3", "5" }, new[] { back.id, back.kind, back.arg1, back.arg2, back.expected });

            List<int> list = new List<int> { 3, 1, 4 };
            Assert.Equal(list, xSerialization<List<int>>.Deserialize(xSerialization<List<int>>.Serialize(list)));

            // The same bytes as an older build of the project wrote them (the version text has the same length).
            string version = "Game, Version=" + typeof(TestCase).Assembly.GetName().Version;
            string older = new string(version.Select(c => char.IsDigit(c) ? (c == '0' ? '7' : '0') : c).ToArray());
            string text = Encoding.Latin1.GetString(bytes);
            Assert.Contains(version, text);
            byte[] stored = Encoding.Latin1.GetBytes(text.Replace(version, older));
            Assert.Equal("5", xSerialization<TestCase>.Deserialize(stored).expected);
        }

        // protobuf: a curve keeps its keys (time, value, both tangents) and both wrap modes through xAnimationCurve.
        [Fact]
        public void ProtobufRoundTripsAnAnimationCurve()
        {
            AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0, 0, 2), new Keyframe(0.4f, 0.8f, 1.5f, 1.5f), new Keyframe(1, 1, 0.5f, 0));
            curve.preWrapMode = WrapMode.PingPong;
            curve.postWrapMode = WrapMode.Loop;

            byte[] bytes = curve.SerializeAnimationCurve();
            AnimationCurve back = bytes.DeserializeAnimationCurve();

            Assert.Equal(WrapMode.PingPong, back.preWrapMode);
            Assert.Equal(WrapMode.Loop, back.postWrapMode);
            Assert.Equal(curve.keys.Select(k => new[] { k.time, k.value, k.inTangent, k.outTangent }),
                back.keys.Select(k => new[] { k.time, k.value, k.inTangent, k.outTangent }));
            xAnimationCurve dto = xSerialization<xAnimationCurve>.DeserializeProto(bytes);
            Assert.Equal(3, dto.xkeyFrames.Length);
            Assert.Equal(0.8f, dto.xkeyFrames[1].value);
            Assert.Empty(new AnimationCurve().SerializeAnimationCurve().DeserializeAnimationCurve().keys);
        }

        // ---- GeneralExtension ----

        [Fact]
        public void GeneralExtensionCurveBase64AndClamp()
        {
            // The first key is pinned to (0,0) and the last to (1,1); the middle keys stay.
            AnimationCurve curve = new AnimationCurve(new Keyframe(0.2f, 5), new Keyframe(0.5f, 0.3f), new Keyframe(0.9f, -2));
            curve.CorrectTheCurve();
            Assert.Equal(new[] { 0f, 0f, 0.5f, 0.3f, 1f, 1f }, curve.keys.SelectMany(k => new[] { k.time, k.value }));
            OBTATIAAnimationCurve xyz = new OBTATIAAnimationCurve();
            xyz.Curve_Y = new AnimationCurve(new Keyframe(0.1f, 0.1f), new Keyframe(0.8f, 3));
            xyz.CorrectTheOBTATIACurve();
            Assert.Equal(new[] { 0f, 0f, 1f, 1f }, xyz.Curve_Y.keys.SelectMany(k => new[] { k.time, k.value }));
            Assert.Throws<IndexOutOfRangeException>(() => new AnimationCurve().CorrectTheCurve());

            // Base64 of UTF-8 text, both ways; the "ASCII" helpers are UTF-8 too.
            Assert.Equal("4oK5IDEwMA==", "₹ 100".EncodeBase64String());
            Assert.Equal("₹ 100", "4oK5IDEwMA==".DecodeBase64String());
            Assert.Equal(6, "₹ 10".GetASCIIBytes().Length);
            Assert.Equal("₹ 10", "₹ 10".GetASCIIBytes().GetASCIIString());
            Assert.Throws<FormatException>(() => GeneralExtension.Base64Decode("not base64!"));

            Assert.Equal(new[] { 1f, -1f, 0.25f }, new[] { 7f.Normalize(), (-3f).Normalize(), 0.25f.Normalize() });
        }

        // ---- ExtensionMethods (OBTATIAHud.cs) ----

        [Theory]
        [InlineData(1234, "1.2K")]
        [InlineData(282000, "2.82L")]
        [InlineData(12345678, "1.23Cr")]
        [InlineData(-5000, "-5,000")]
        public void ConvertToCurrencyShortUnits(int amount, string expected)
        {
            Assert.Equal(expected, amount.ConvertToCurrency());
            Assert.Equal(expected, ((float)amount).ConvertToCurrency());
        }

        [Theory]
        [InlineData(1234, "1234")]
        [InlineData(12345, "12,345")]
        [InlineData(123456, "1,23,456")]
        [InlineData(-1234, "-1234")]
        [InlineData(-519580, "-5,19,580")]
        public void ConvertToIndianGrouping(int amount, string expected)
        {
            Assert.Equal(expected, amount.ConvertToIndian());
            Assert.Equal(expected, ((float)amount).ConvertToIndian());
        }

        [Fact]
        public void ConvertToIndianTruncatesFloats()
        {
            Assert.Equal("1,23,456", 123456.9f.ConvertToIndian());
            Assert.Equal("-12,345", (-12345.7f).ConvertToIndian());
        }

        // Milliseconds since the epoch, in local time; text must be a number.
        [Fact]
        public void FromUnixTimeTakesMilliseconds()
        {
            DateTime expected = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(expected, 1577934245000L.FromUnixTime());
            Assert.Equal(expected, "1577934245000".FromUnixTime());
            Assert.Equal(DateTimeKind.Local, 0L.FromUnixTime().Kind);
            Assert.Throws<FormatException>(() => "".FromUnixTime());
        }

        // RoundCrop keeps the pixels inside the circle of the shorter side and clears the rest; JsonToString returns the
        // text after the first match; Shuffle keeps every item.
        [Fact]
        public void RoundCropJsonToStringAndShuffle()
        {
            Texture2D source = new Texture2D(10, 6);
            source.SetPixels(Enumerable.Repeat(Color.red, 60).ToArray());
            Texture2D round = source.RoundCrop();
            Assert.Equal(10, round.width);
            Assert.Equal(6, round.height);
            Assert.Equal(Color.red, round.GetPixel(5, 3));
            Assert.Equal(Color.red, round.GetPixel(3, 3));
            Assert.Equal(Color.clear, round.GetPixel(0, 0));
            Assert.Equal(Color.clear, round.GetPixel(9, 3));
            Assert.Equal(Color.clear, round.GetPixel(5, 0));

            Assert.Equal("token", "{\"token\":\"abc\"}".JsonToString("\""));
            Assert.Equal("abc", "status=1;token=abc".JsonToString("token="));
            Assert.Throws<IndexOutOfRangeException>(() => "no quotes".JsonToString("\""));

            UnityEngine.Random.InitState(3);
            List<int> deck = Enumerable.Range(0, 52).ToList();
            deck.Shuffle();
            Assert.NotEqual(Enumerable.Range(0, 52), deck);
            Assert.Equal(Enumerable.Range(0, 52), deck.OrderBy(c => c));
        }

        // ---- GetRandoms ----

        // The draw is in [start, end) and never one of the excluded values, with one or several excluded.
        [Fact]
        public void GetRandomExpactNeverReturnsAnExcludedValue()
        {
            List<int> excluded = new List<int> { 2, 3, 10 };
            for (int seed = 0; seed < 300; seed++)
            {
                UnityEngine.Random.InitState(seed);
                int one = GetRandoms.GetRandomExpact(0, 5, 3);
                int many = GetRandoms.GetRandomExpact(0, 10, excluded);
                Assert.InRange(one, 0, 4);
                Assert.NotEqual(3, one);
                Assert.InRange(many, 0, 9);
                Assert.DoesNotContain(many, excluded);
            }
        }

        // ---- SaveLoad ----

        // CreateFile writes the strings under persistentDataPath and LoadFile reads them back in order.
        [Fact]
        public void SaveLoadCreateFileThenLoadFile()
        {
            SaveLoad.CreateFile("/profile", new[] { "Asha", "2500", "" });
            string[] back = new string[3];
            SaveLoad.LoadFile("/profile", back);
            Assert.Equal(new[] { "Asha", "2500", "" }, back);
            Assert.Contains("log: Asha", Lines);
        }

        // ---- developer scripts ----

        // DigitTest logs the Indian grouping and the short currency of its sample amounts.
        [Fact]
        public void DigitTestLogsItsFormats()
        {
            Add<DigitTest>();
            Run(0.1f);
            Assert.Equal(new[] { "log: -5,19,580", "log: 2.82L", "log: 2,82,000" }, Lines.Where(l => l.StartsWith("log: ")));
        }

        // DropDownTest lists the table types but the last two (the lobby's modes), upper-cased, "_" as a space.
        [Fact]
        public void DropDownTestListsTheVariations()
        {
            DropDownTest test = Add<DropDownTest>();
            Run(0.1f);
            Assert.Equal("Select Variation", test.types.captionText.text);
            Assert.Equal(new[] { "NORMAL", "ROYAL", "MUFLIS", "LOWEST JOKER", "HIGHEST JOKER", "HUKAM", "FACEOFF", "PRIVATETABLE", "AK47", "JOKER" },
                test.types.options.Select(o => o.text));
        }

        // CurveTest builds keys from the positions' x at even times and pins the ends.
        [Fact]
        public void CurveTestMakesAPinnedCurve()
        {
            CurveTest test = Add<CurveTest>();
            test.Positions = test.Positions.Take(4).ToList();
            float[] xs = { 3, 0.2f, 0.7f, 9 };
            for (int i = 0; i < 4; i++)
            {
                test.Positions[i].localPosition = new Vector3(xs[i], 0, 0);
            }
            test.MakeCurve();
            Assert.Equal(new[] { 0f, 0f, 0.25f, 0.2f, 0.5f, 0.7f, 1f, 1f }, test.Curve.keys.SelectMany(k => new[] { k.time, k.value }));
            Assert.Contains("log: 4", Lines);
        }

        // TestScript reads the XML its text area holds (Resources/TestCases.xml's, as the developer sets it) into one TestCase
        // per case; a suite with no case reads none and returns.
        [Fact]
        public void TestScriptReadsEveryXmlCase()
        {
            TestScript test = Add<TestScript>();
            Run(0.1f);
            Assert.Empty(Exceptions);
            List<TestCase> cases = test.s.items.Cast<TestCase>().ToList();
            Assert.Equal(new[] { "0001|add|2|3|5", "0002|add|-4|4|0", "0003|concat|red|blue|redblue" },
                cases.Select(c => c.id + "|" + c.kind + "|" + c.arg1 + "|" + c.arg2 + "|" + c.expected));

            TestScript empty = Add<TestScript>();
            empty.jsondata = "<suite></suite>";
            Assert.True(System.Threading.Tasks.Task.Run(() => Run(0.1f)).Wait(5000));
            Assert.Empty(empty.s.items);
        }

        // DebugChangeCard's "Hit me!" shows the next face each press, then the back once, then starts over.
        [Fact]
        public void DebugChangeCardCyclesFacesThenBack()
        {
            DebugChangeCard test = Add<DebugChangeCard>();
            CardModel card = test.card.GetComponent<CardModel>();
            card.faces = card.faces.Take(2).ToArray();
            SpriteRenderer shown = card.GetComponent<SpriteRenderer>();
            List<Sprite> seen = new List<Sprite>();
            for (int i = 0; i < 4; i++)
            {
                GUI.QueueClick("Hit me!");
                Run(0.05f);
                seen.Add(shown.sprite);
            }
            Assert.Equal(3, new[] { card.faces[0], card.faces[1], card.cardBack }.Where(x => x != null).Distinct().Count());
            Assert.Equal(new[] { card.faces[0], card.faces[1], card.cardBack, card.faces[0] }, seen);
        }

        // CallerexcardTest shows on card i the sprite whose index is typed in input i; a blank input throws.
        [Fact]
        public void CallerexcardTestPicksTheTypedSprite()
        {
            CallerexcardTest test = Add<CallerexcardTest>();
            test.Inputs[1].text = "3";
            test.Action_CardClick(1);
            test.Inputs[0].text = "5";
            test.Action_Event0();
            Assert.NotSame(test.UIImages[3], test.UIImages[5]);
            Assert.Same(test.UIImages[3], test.Imgs[1].sprite);
            Assert.Same(test.UIImages[5], test.Imgs[0].sprite);
            Assert.Throws<FormatException>(() => test.Action_Event2());
        }

        // BlackJackCardLogic adds the drawn card to the hand's total: up to 21 is a hit (the scene reloads), over is game over.
        [Fact]
        public void BlackJackCardLogicHitOrOver()
        {
            LoadScene("MasterMenu");
            Run(0.1f);
            BlackJackCardLogic test = Add<BlackJackCardLogic>();
            List<string> said = new List<string>();
            for (int seed = 0; seed < 40 && said.Distinct().Count() < 2; seed++)
            {
                UnityEngine.Random.InitState(seed);
                int before = Lines.Count;
                int total = test.Havecard.Count > 0 ? test.Havecard.Last() : 0;
                test.Action_card();
                int drawn = total + test.Cards[test.index];
                Assert.Equal(drawn, test.Havecard.Last());
                string log = Lines.Skip(before).First(l => l.StartsWith("log: "));
                Assert.Equal(drawn > 21 ? "log: Gave Over" : "log: Hit", log);
                said.Add(log);
            }
            Assert.Equal(2, said.Distinct().Count());
        }

        // EventTest wires a click on each of its items to log that item's index.
        [Fact]
        public void EventTestLogsTheClickedIndex()
        {
            EventTest test = Add<EventTest>();
            Run(0.1f);
            test.myGameObject[6].GetComponent<EventTrigger>().OnPointerClick(new PointerEventData(null));
            Assert.Equal("log: 6", Lines.Last());
        }

        // AssteServerDemo downloads its bundle through the server and shows texture "01" from it; with no bundle it logs the
        // error and stops.
        [Fact]
        public void AssteServerDemoShowsTheDownloadedTexture()
        {
            Add<AssteServerDemo>();
            Assert.True(RunUntil(() => Printed("log: 404 Not Found"), 5f));
            Run(0.1f);
            Assert.Empty(Exceptions);

            Texture2D picture = new Texture2D(4, 3);
            byte[] png = picture.EncodeToPNG();
            using (MemoryStream zip = new MemoryStream())
            {
                using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
                using (Stream entry = archive.CreateEntry("01.png").Open())
                {
                    entry.Write(png, 0, png.Length);
                }
                Reply("bundles/StandaloneWindows/a2", zip.ToArray());
            }
            AssteServerDemo test = Add<AssteServerDemo>();
            Assert.True(RunUntil(() => Printed("log: Load Texture"), 5f));
            Assert.NotNull(RequestTo("/bundles/StandaloneWindows/a2"));
            Assert.Same(test.tex, test.Downloaded.texture);
            Assert.Equal("01", test.tex.name);
            Assert.Equal(new[] { 4, 3 }, new[] { test.tex.width, test.tex.height });
        }

        // FBTest through the Facebook stand-in: login switches to the logged-in object; share and invite use the app
        // link (none, so the fallback) and report success.
        [Fact]
        public void FBTestLoginShareInvite()
        {
            Set("FB_USER", "1001,Asha Rao");
            Add<OBTATIAHud>();
            // The SDK stand-in's state as at the app's start (an earlier test may have initialised it).
            typeof(Facebook.Unity.FB).GetProperty("IsInitialized").SetValue(null, false);
            FBTest test = Add<FBTest>();
            Run(0.1f);
            test.FBLogin();
            Run(0.1f);
            Assert.True(test.LoggedInObject.activeSelf);
            Assert.False(test.LoggedOutObject.activeSelf);
            test.Share();
            test.Invite();
            Assert.Equal("https://google.com", FaceBookManager.Instance.AppLinkURL);
            Assert.Contains("log: Share Success", Lines);
            Assert.Contains("log: Invite Success", Lines);
            Assert.Empty(Exceptions);
        }
    }
}
