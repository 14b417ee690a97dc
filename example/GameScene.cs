// The game's first scene. Unity loads it from the scene file; scenes are not written here, so this builds the
// objects it holds, with the references the inspector would set, for the example and the tests alike.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    public const int HittableLayer = 8;

    /// <summary>The pages (UIPage) and popups (UIPopup) under the UI root: object name and the component that runs it.</summary>
    public static readonly (string name, Type type, bool popup)[] Screens =
    {
        ("MainPage", null, false),
        ("SpecialEventEnterPage", typeof(UISpecialEventEnterPage), false),
        ("WCProgressPage", typeof(UIWCProgressPage), false),
        ("WCEndRewardPage", typeof(UIWCEndRewardPage), false),
        ("RewardPickerPage", typeof(UIRewardPickerPage), false),
        ("HubPage", null, false),
        ("UserProfilePopup", typeof(UIUserDataPanel), true),
        ("TopContributorsPopup", typeof(WclTopContributorsPopup), true),
        ("WaitingDownloadPopup", typeof(UIWaitingDownloadPopup), true),
        ("wcInfoPopup", null, true),
        ("YesOrNoPopup", typeof(UIYesOrNoPopup), true),
    };

    /// <summary>
    /// The buttons: "Screen/object[/child]" (the last part is created when no field made it) and the handler a tap
    /// calls, "Method[:string argument]" of the nearest component at or above the button that has it.
    /// </summary>
    private static readonly string[,] Buttons =
    {
        { "MainPage/SpecialEventButton", "GoToPage:SpecialEventEnterPage" },
        { "SpecialEventEnterPage/enterBtn", "Signal_OnEnterRelease" },
        { "SpecialEventEnterPage/lockedButton", "Signal_OnLockedRelease" },
        { "SpecialEventEnterPage/InfoButton", "Signal_OnInfoRelease" },
        { "SpecialEventEnterPage/BackButton", "Signal_OnBackRelease" },
        { "SpecialEventEnterPage/userFlag", "PushPopup:TopContributorsPopup" },
        { "WCProgressPage/InfoButton", "Signal_OnInfoRelease" },
        { "WCProgressPage/BackButton", "Signal_OnBackRelease" },
        { "WCProgressPage/userAvatar", "Signal_OnUserClick" },
        { "WCProgressPage/progressInfoAutoPopupPrefab/CloseButton", "Signal_OnCloseRelease" },
        { "WCEndRewardPage/collectButton", "Signal_OnCollectRelease" },
        { "WCEndRewardPage/BackButton", "Signal_OnBackRelease" },
        { "RewardPickerPage/confirmButton", "Signal_OnConfirmReleased" },
        { "UserProfilePopup/closePanelButton", "Signal_OnCloseRelease" },
        { "UserProfilePopup/btZoom", "Signal_OnZoomReleased" },
        { "UserProfilePopup/zoomedImageRoot", "Signal_OnZoomObjectClosed" },
        { "TopContributorsPopup/BackButton", "OnBackButtonAction" },
        { "TopContributorsPopup/prefab", "Signal_OnFriendRelease" },
        { "wcInfoPopup/CloseButton", "PopPopup" },
        { "YesOrNoPopup/YesButton", "Signal_OnYesRelease" },
        { "YesOrNoPopup/NoButton", "Signal_OnNoRelease" },
    };

    /// <summary>Components that the code takes with GetComponent from the object a field names.</summary>
    private static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
    {
        { "eventName", new[] { typeof(Outline) } },
        { "chooseLabel", new[] { typeof(Outline) } },
        { "endTimer", new[] { typeof(Text) } },
        { "pointCount", new[] { typeof(Text) } },
        { "lockedButton", new[] { typeof(Animator) } },
        { "enterBtn", new[] { typeof(Animation) } },
        { "scrollerRoot", new[] { typeof(UISliderComponent) } },
        { "zoomedImageContent", new[] { typeof(CanvasGroup) } },
        { "ballPickerGOPrefab", new[] { typeof(UIGenericItem) } },
        { "skillPickerGOPrefab", new[] { typeof(UIGenericItem) } },
        { "itemPickerGoPrefab", new[] { typeof(UIGenericItem) } },
        { "pickerCounterPrefab", new[] { typeof(UIPickerCounter) } },
    };

    /// <summary>How a screen's scene nests the objects its fields name: "Screen[/object]/parent", then the children of that screen or object (every object of each name).</summary>
    private static readonly string[,] Nesting =
    {
        // Each a direct child of the screen, as the page's fields make them.
        { "WCEndRewardPage/rootGo", "verticalGroup eventName endLabel bannerImage logoBgs0 logoBgs1 logoBgs2" },
        { "WCEndRewardPage/verticalGroup", "topEmptySpace logoContainer logoSmallContainer leaderboardContainer rewardContainer bottomTextContainer" },
        { "WCEndRewardPage/logoContainer", "logo" },
        { "WCEndRewardPage/logoSmallContainer", "logoSmall" },
        { "WCEndRewardPage/leaderboardContainer", "top3Canvas flag countryName countryRank userFlag userCountry userAvatar loadingAvatar userRank userPoints noContribution yesContribution" },
        { "WCEndRewardPage/rewardContainer", "cashIcon wonCashCount collectButton" },
        { "WCEndRewardPage/bottomTextContainer", "timerContainer noWaitForNextPhaseContainer tfBottomText" },
        { "WCEndRewardPage/timerContainer", "firstPartTf endTimer secondPartTf" },
        // The profile's cup row fades in with cupCanvasGroup.
        { "UserProfilePopup/userDataHeader/cupCanvasGroup", "scrollerRoot" },
    };

    /// <summary>Managers that live on objects of their own rather than on the managers object.</summary>
    private static readonly Type[] NotOnManagers = { typeof(UIManager), typeof(UIRoot), typeof(UIBackgroundCamera), typeof(BoxTakedownChallengeManager) };

    private const int MaxDepth = 4;
    private const int ListLength = 3;
    private static readonly Assembly GameAssembly = typeof(GameManager).Assembly;

    /// <summary>
    /// Builds the scene (call EngineHost.Reset first) and returns the UI root; the game starts itself from here. Given a
    /// server stand-in, the connection that the settings aimed at their ports is aimed at the stand-in's.
    /// </summary>
    public static GameObject Build(Stubs.GameServer server = null)
    {
        EngineHost.SetLayerName(HittableLayer, "Hittable");
        GameObject camera = Root("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        GameObject uiCamera = Root("UICamera", typeof(Camera), typeof(UIBackgroundCamera));

        GameObject managers = Root("Managers", typeof(ManagersAdder));
        foreach (Type type in GameAssembly.GetTypes().Where(IsManager).Except(NotOnManagers).OrderBy(t => t.FullName))
        {
            Fill(managers.AddComponent(type), 1);
        }

        GameObject ui = Root("UIRoot", typeof(Canvas), typeof(UIManager), typeof(UIRoot));
        foreach (var screen in Screens)
        {
            GameObject go = Child(ui.transform, screen.name, false);
            go.AddComponent(screen.popup ? typeof(UIPopup) : typeof(UIPage));
            if (screen.type != null)
            {
                Fill(go.AddComponent(screen.type), 1);
            }
        }
        // The ingame page, which UIRoot refers to: its points notices go under a container, its continue offer waits hidden.
        GameObject ingame = Child(ui.transform, "IngamePage", false);
        UIIngamePage ingamePage = ui.GetComponent<UIRoot>().IngamePage = ingame.AddComponent<UIIngamePage>();
        Fill(ingamePage, 1);
        ingamePage.scorePlusContainer = Child(ingame.transform, "scorePlusContainer", true).AddComponent<Image>();
        ingamePage.continuePlayPanel.gameObject.SetActive(false);
        for (int i = 0; i < Nesting.GetLength(0); i++)
        {
            int split = Nesting[i, 0].LastIndexOf('/');
            Transform screen = ui.transform.Find(Nesting[i, 0].Substring(0, split));
            Transform to = Descendant(screen, Nesting[i, 0].Substring(split + 1));
            foreach (string name in Nesting[i, 1].Split(' '))
            {
                foreach (Transform child in screen.Cast<Transform>().Where(t => t.name == name).ToArray())
                {
                    child.SetParent(to, false);
                }
            }
        }
        for (int i = 0; i < Buttons.GetLength(0); i++)
        {
            Wire(ui.transform, Buttons[i, 0], Buttons[i, 1]);
        }
        // The promotion's button on MainPage opens its reward, on the managers object.
        Child(ui.transform.Find("MainPage"), "PomButton", true).AddComponent<Button>().onClick.AddListener(managers.GetComponent<SoccerPom>().ShowActivePromoReward);
        foreach (Animator animator in ui.GetComponentsInChildren<Animator>(true).Concat(managers.GetComponentsInChildren<Animator>(true)))
        {
            animator.runtimeAnimatorController = animator.GetComponent<UIPopup>() != null ? PopupMachine() : PageMachine();
        }

        foreach (GameObject go in new[] { camera, uiCamera, managers, ui })
        {
            go.SetActive(true);
        }
        if (server != null)
        {
            ServerConnection.Instance.serverPort = server.Port;
            ServerConnection.Instance.avatarAddress = server.AvatarAddress;
        }
        return ui;
    }

    /// <summary>A tap on the front-most active button of that object name; false when there is none.</summary>
    public static bool Tap(string objectName)
    {
        Button button = UIManager.Instance.GetComponentsInChildren<Button>().LastOrDefault(b => b.name == objectName);
        button?.OnPointerClick(new PointerEventData());
        return button != null;
    }

    /// <summary>The display: the texts of the active page and of the front popup, one "object: text" a line.</summary>
    public static string Texts()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Component screen in new Component[] { UIManager.Instance.ActivePage, UIManager.Instance.FrontPopup })
        {
            if (screen == null)
            {
                continue;
            }
            sb.Append('[').Append(screen.name).Append("]\n");
            foreach (Text text in screen.GetComponentsInChildren<Text>().Where(t => t.text.Length > 0))
            {
                sb.Append("  ").Append(text.name).Append(": ").Append(text.text).Append('\n');
            }
        }
        return sb.ToString();
    }

    public static AnimatorStateMachine PageMachine() => new AnimatorStateMachine()
        .AddState("Idle").AddState("Starting", 0.5f, "Idle").AddState("locked_feedback", 0.5f, "Idle");

    /// <summary>Entrance, idle, and the exit that "entering" false starts, which ends back in PopupStart.</summary>
    public static AnimatorStateMachine PopupMachine() => new AnimatorStateMachine()
        .AddState("PopupStart", 0.5f, "Idle").AddState("Idle").AddState("PopupExit", 0.3f, "PopupStart")
        .AddTransition("Idle", "PopupExit", "entering", false);

    private static bool IsManager(Type type)
    {
        for (Type t = type.BaseType; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Manager<>))
            {
                return !type.IsAbstract && !type.IsGenericTypeDefinition;
            }
        }
        return false;
    }

    /// <summary>A root object, built inactive as a scene holds it until it is loaded.</summary>
    private static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    private static GameObject Child(Transform parent, string name, bool active)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Sets the fields the inspector shows (public or [SerializeField], not hidden) that hold scene references.</summary>
    private static void Fill(object owner, int depth, Component host = null)
    {
        host = host ?? (Component)owner;
        for (Type t = owner.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool shown = field.IsPublic ? !field.IsDefined(typeof(HideInInspector)) && !field.IsDefined(typeof(NonSerializedAttribute)) : field.IsDefined(typeof(SerializeField));
                object current = field.GetValue(owner);
                if (!shown || field.IsInitOnly || (current != null && !(current is Array) && !field.FieldType.IsValueType))
                {
                    continue;
                }
                object value = Make(field.FieldType, field.Name, host, depth, current as Array);
                if (value != null)
                {
                    field.SetValue(owner, value);
                }
            }
        }
    }

    /// <summary>The value a scene gives a field of this type: a child object named after the field, a blank sprite, a list.</summary>
    private static object Make(Type type, string name, Component host, int depth, Array sized = null)
    {
        if (type == typeof(Color[]))
        {
            // The profile's cup badge colours, by tier: bronze, silver, gold.
            return new[] { new Color(0.8f, 0.5f, 0.2f), new Color(0.75f, 0.75f, 0.75f), new Color(1f, 0.84f, 0f) };
        }
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        if (element != null)
        {
            // The perk icons: one for each BallsBonuses.BallBonusType.
            int length = sized != null && sized.Length > 0 ? sized.Length : name == "perkIcons" ? Enum.GetNames(typeof(BallsBonuses.BallBonusType)).Length : ListLength;
            object[] items = Enumerable.Range(0, length).Select(i => Make(element, name + i, host, depth)).ToArray();
            if (items.Any(item => item == null))
            {
                return null;
            }
            Array array = Array.CreateInstance(element, length);
            Array.Copy(items, array, length);
            return type.IsArray ? array : Activator.CreateInstance(type, array);
        }
        if (type == typeof(Sprite))
        {
            return Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        }
        if (type.IsValueType && !type.IsEnum && type.Assembly == GameAssembly && type.IsDefined(typeof(SerializableAttribute)))
        {
            object boxed = Activator.CreateInstance(type);
            Fill(boxed, depth, host);
            return boxed;
        }
        bool component = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(MonoBehaviour) && type != typeof(Behaviour);
        if (depth > MaxDepth || !(type == typeof(GameObject) || component) || IsManager(type) || typeof(UIPage).IsAssignableFrom(type) || typeof(UIPopup).IsAssignableFrom(type))
        {
            return null;
        }
        if (type == typeof(Animator))
        {
            return host.GetComponent<Animator>() ?? host.gameObject.AddComponent<Animator>();
        }
        // A prefab is an active asset outside the scene: here it waits under an inactive holder, so its copies are active.
        bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
        GameObject go = Child(prefab ? host.transform.Find("Prefabs") ?? Child(host.transform, "Prefabs", false).transform : host.transform, name, true);
        foreach (Type extra in Extras.TryGetValue(name, out Type[] extras) ? extras : Type.EmptyTypes)
        {
            Component added = go.AddComponent(extra);
            if (extra.Assembly == GameAssembly)
            {
                Fill(added, depth + 1);
            }
        }
        if (type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type))
        {
            return type == typeof(GameObject) ? go : (object)go.transform;
        }
        Component made = go.GetComponent(type) ?? go.AddComponent(type);
        // The sizes of the scroll lists' views and rows, and a scroll view's content, as the scene sets them.
        if (made is UI.SmartScroller.SScrollerController || made is UI.SmartScroller.SScrollItem)
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(300f, made is UI.SmartScroller.SScrollItem ? 40f : 200f);
        }
        if (made is ScrollRect scroll)
        {
            scroll.content = (RectTransform)Child(go.transform, "content", true).transform;
        }
        if (type.Assembly == GameAssembly)
        {
            Fill(made, depth + 1);
        }
        return made;
    }

    /// <summary>Wires a button to its handler as the scene's onClick entry does (bound to the component, so copies keep it).</summary>
    private static void Wire(Transform ui, string path, string handler)
    {
        string[] parts = path.Split('/');
        Transform at = ui.Find(parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            at = Descendant(at, parts[i]) ?? Child(at, parts[i], true).transform;
        }
        Button button = at.GetComponent<Button>() ?? at.gameObject.AddComponent<Button>();
        string[] call = handler.Split(':');
        for (Transform t = at; t != null; t = t.parent)
        {
            foreach (MonoBehaviour target in t.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.transform == t))
            {
                MethodInfo method = Method(target.GetType(), call[0]);
                if (method == null)
                {
                    continue;
                }
                object[] args = call.Length > 1 ? new object[] { call[1] } : method.GetParameters().Select(p => p.DefaultValue).ToArray();
                button.onClick.AddListener(args.Length == 0
                    ? (UnityAction)method.CreateDelegate(typeof(UnityAction), target)
                    : () => method.Invoke(target, args));
                return;
            }
        }
        throw new InvalidOperationException("No handler " + handler + " above " + path);
    }

    private static MethodInfo Method(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().All(p => p.IsOptional || p.ParameterType == typeof(string)));
            if (method != null)
            {
                return method;
            }
        }
        return null;
    }

    private static Transform Descendant(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            Transform found = child.name == name ? child : Descendant(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
