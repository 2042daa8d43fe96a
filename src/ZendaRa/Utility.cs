/*
 * Static helpers used across the game. They dim or restore UI hierarchies and open store, mail and
 * Android share intents. They also shuffle lists, format seconds as hh:mm:ss, detect destroyed
 * Unity objects, set layers recursively, find children by name, measure the orthographic camera's
 * width, pack version strings and map grid sides to offsets. Two small data structs nested in
 * WebDataModel sit alongside them. The only shared state is the static DarkColor and DeviceAspect
 * fields. All three child finders route through the recursive FindChildByName, and
 * GetScreenWidthLimit builds on GetScreenWidthInWorld.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class WebDataModel
    {
        public struct TimestampModel
        {
            public bool status;
            public int time;
        }

        public struct UserIdModel
        {
            public string userid;
        }
    }

    public class Utility
    {
        /// <summary>
        /// SetUIEnable multiplies by this when disabling. Red, green and blue scale to 40% while
        /// alpha is kept, so white (1,1,1,1) becomes (0.4,0.4,0.4,1).
        /// </summary>
        public static Color DarkColor = new Color(0.4f, 0.4f, 0.4f, 1);
        public static float DeviceAspect;

        /// <summary>
        /// Enabling sets every SpriteRenderer, Image and Text under the transform to pure white; it
        /// does not restore earlier tints. Disabling multiplies each current color by DarkColor, so
        /// a second disable compounds it: white drops to 0.4, then 0.16. GetComponentsInChildren
        /// without arguments includes the root but skips inactive objects, so hidden children keep
        /// their color.
        /// </summary>
        public static void SetUIEnable(Transform button, bool enable)
        {
            SpriteRenderer[] spriteRenderers = button.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                spriteRenderers[i].color = enable ? Color.white : spriteRenderers[i].color * DarkColor;
            }
            Image[] images = button.GetComponentsInChildren<Image>();
            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = enable ? Color.white : images[i].color * DarkColor;
            }
            Text[] texts = button.GetComponentsInChildren<Text>();
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].color = enable ? Color.white : texts[i].color * DarkColor;
            }
            Button parentButton = button.GetComponent<Button>();
            if (parentButton != null)
            {
                parentButton.enabled = enable;
            }

            // GetComponentInChildren checks the root first, so this returns the root's Button
            // again when there is one. A descendant Button is only toggled when the root has none,
            // and then only the first one found.
            Button childButton = button.GetComponentInChildren<Button>();
            if (childButton != null)
            {
                childButton.enabled = enable;
            }

        }

        /// <summary>
        /// Opens the store listing for this app's Application.identifier. It then clears the
        /// AllowRateUsPopup flag on the framework instance.
        /// </summary>
        public static void RateUs()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            ZendaRaFramework.Instance.AllowRateUsPopup = false;
        }

        /// <summary>
        /// Opens a mailto URI addressed to emailAddress. The subject carries the product name and
        /// the body is fixed; both are percent-encoded by MyEscapeURL.
        /// </summary>
        public static void SendEmail(string emailAddress)
        {
            string subject = MyEscapeURL("To:" + Application.productName);
            string body = MyEscapeURL("To the developer team!");
            Application.OpenURL("mailto:" + emailAddress + "?subject=" + subject + "&body=" + body);
        }

        /// <summary>
        /// Uses Android Java interop to build an ACTION_SEND intent of type text/plain. Its
        /// EXTRA_TEXT is the app's store-listing URL, and the intent is started from Unity's
        /// current activity so Android can offer apps that accept shared text. It relies on Android
        /// Java classes, so it only does its job in Android builds.
        /// </summary>
        public static void Share()
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
            AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
            AndroidJavaClass Environment = new AndroidJavaClass("android.os.Environment");

            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject type = new AndroidJavaObject("java.lang.String", "text/plain");
            AndroidJavaObject uri = new AndroidJavaObject("java.lang.String", "https://play.google.com/store/apps/details?id=" + Application.identifier);

            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_SEND"));
            intent.Call<AndroidJavaObject>("setType", type);
            intent.Call<AndroidJavaObject>("putExtra", Intent.GetStatic<AndroidJavaObject>("EXTRA_TEXT"), uri);

            currentActivity.Call("startActivity", intent);
        }

        private static string MyEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        #region 洗牌算法
        /// <summary>
        /// In-place Fisher–Yates shuffle walking from the end. Random.Range(0, i) on ints excludes
        /// i, so slot i-1 swaps with an index from 0 to i-1, possibly itself. For three items, i=3
        /// picks from 0..2, i=2 from 0..1 and i=1 always picks 0. An empty list skips the loop.
        /// </summary>
        public static void ShuffleList<T>(List<T> list)
        {
            for (int i = list.Count; i > 0; i--)
            {
                int randomInt = UnityEngine.Random.Range(0, i);
                T value = list[i - 1];
                list[i - 1] = list[randomInt];
                list[randomInt] = value;
            }
        }
        #endregion

        #region 秒换算为时：分：秒
        /// <summary>
        /// Splits seconds into hours, minutes and seconds, zero-padding any part below 10. For
        /// 3725: 3725/3600 is 1 hour, the 125 left over give 2 minutes, and 125%60 gives 5 seconds,
        /// so the result is "01:02:05". Hours do not wrap at 24 and can pass two digits: 360000
        /// gives "100:00:00".
        /// </summary>
        public static string GetFormatTime(int totalSeconds)
        {
            string formatH;
            string formatM;
            string formatS;

            int curHour = totalSeconds / 3600;
            if (curHour < 10)
            {
                formatH = "0" + curHour;
            }
            else
            {
                formatH = "" + curHour;
            }

            int curMinute = (totalSeconds % 3600) / 60;
            if (curMinute < 10)
            {
                formatM = "0" + curMinute;
            }
            else
            {
                formatM = "" + curMinute;
            }

            // (totalSeconds % 3600) % 60 equals totalSeconds % 60 because 3600 is a multiple of
            // 60.
            int curSecond = (totalSeconds % 3600) % 60;
            if (curSecond < 10)
            {
                formatS = "0" + curSecond;
            }
            else
            {
                formatS = "" + curSecond;
            }
            return formatH + ":" + formatM + ":" + formatS;
        }
        #endregion

        public static bool IsDestroyed(GameObject gameObject)
        {
            // Unity overloads == so that a destroyed object compares equal to null while the C#
            // reference still points to it. This returns true only in that case, and false for a
            // truly null reference or a live object.
            return gameObject == null && !ReferenceEquals(gameObject, null);
        }

        /// <summary>
        /// Sets the layer on tr and, by recursing over the direct children that enumerating a
        /// Transform yields, on every descendant, inactive ones included.
        /// </summary>
        public static void SetLayerId(Transform tr, int layerId)
        {
            tr.gameObject.layer = layerId;
            foreach (Transform item in tr)
            {
                SetLayerId(item, layerId);
            }
        }


        /// <summary>
        /// 相机看到场景的世界尺寸为单位的 宽度
        /// 高度 = 2f * Camera.main.orthographicSize;
        /// </summary>
        /// <returns></returns>
        public static float GetScreenWidthInWorld()
        {
            // orthographicSize is half the visible height, so the width is 2 × size × aspect. Size
            // 5 with a 16:9 aspect gives 10 × 1.78 ≈ 17.78 world units. The result only matches
            // the view for an orthographic main camera.
            return 2f * Camera.main.orthographicSize * Camera.main.aspect;
        }

        /// <summary>
        /// Returns the world x of the left edge in x and of the right edge in y, centred on the
        /// main camera. With the camera at x = 2 and a width of 17.78, that is about (-6.89,
        /// 10.89).
        /// </summary>
        public static Vector2 GetScreenWidthLimit()
        {
            float screenWidthInWorld = Utility.GetScreenWidthInWorld();

            return new Vector2(Camera.main.transform.position.x - screenWidthInWorld / 2f,
                               Camera.main.transform.position.x + screenWidthInWorld / 2f);
        }


        /// <summary>
        /// Matches from itself as well as any descendant. When no match exists it logs an error and
        /// returns null.
        /// </summary>
        public static GameObject FindChild(GameObject from, string name)
        {
            GameObject result = FindChildByName(from, name);

            if (result == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
            }

            return result;
        }

        /// <summary>
        /// Returns null both when the object is missing and when it lacks a T, logging a different
        /// error for each case. Callers must null-check.
        /// </summary>
        public static T FindChild<T>(GameObject from, string name) where T : MonoBehaviour
        {
            GameObject result = FindChildByName(from, name);
            if (result == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
                return null;
            }

            T comp = result.GetComponent<T>();
            if (comp == null)
            {
                Debug.LogError(string.Format("Can not GetComponent {0} GameObject is {1} ", typeof(T), name));
            }

            return comp;
        }

        /// <summary>
        /// A missing component is added rather than reported. Only a missing object logs an error
        /// and returns null.
        /// </summary>
        public static T FindOrAddComp<T>(GameObject from, string name) where T : MonoBehaviour
        {
            GameObject result = FindChildByName(from, name);
            if (result == null)
            {
                Debug.LogError(string.Format("Can not Find GameObject {0} ", name));
                return null;
            }

            T comp = result.GetComponent<T>();
            if (comp == null)
            {
                comp = result.AddComponent<T>();
            }

            return comp;
        }


        /// <summary>
        /// 查找结点名字 遍历
        /// </summary>
        /// <param name="from"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static GameObject FindChildByName(GameObject from, string name)
        {
            // Depth-first preorder search: from is checked before its children, and children are
            // visited in index order. When names repeat, the first match in that order wins, and
            // inactive objects are searched too. Recursion goes as deep as the hierarchy.
            if (from.name == name)
            {
                return from;
            }

            Transform trans = from.transform;

            int childCount = trans.childCount;

            for (int i = 0; i < childCount; i++)
            {
                GameObject obj = FindChildByName(trans.GetChild(i).gameObject, name);

                if (obj != null)
                {
                    return obj;
                }
            }

            return null;
        }

        #region versionName 转换为 versionCode
        /// <summary>
        /// Packs major.minor.patch as major×10000 + minor×100 + patch, so "1.2.3" becomes 10203. At
        /// least three numeric parts are required: fewer throws IndexOutOfRangeException, and
        /// non-numbers throw FormatException. Parts after the third are ignored. Minor and patch
        /// must stay below 100 for the codes to sort in the same order as the versions.
        /// </summary>
        public static int VersionNameToVersionCode(string versionName)
        {
            string[] parts = versionName.Split('.');

            return int.Parse(parts[0]) * 10000 + int.Parse(parts[1]) * 100 + int.Parse(parts[2]);
        }
        #endregion

        /// <summary>
        /// Maps each of the eight neighbour directions to a unit grid step, with x growing
        /// rightward and y upward; for example, TopLeft is (-1, 1). Any other Side value falls
        /// through to (0, 0).
        /// </summary>
        public static int2 SideOffset(Side side)
        {
            switch (side)
            {
                case Side.Right:
                    return new int2(1, 0);
                case Side.TopRight:
                    return new int2(1, 1);
                case Side.Top:
                    return new int2(0, 1);
                case Side.TopLeft:
                    return new int2(-1, 1);
                case Side.Left:
                    return new int2(-1, 0);
                case Side.BottomLeft:
                    return new int2(-1, -1);
                case Side.Bottom:
                    return new int2(0, -1);
                case Side.BottomRight:
                    return new int2(1, -1);
            }
            return new int2(0, 0);
        }
    }
}
