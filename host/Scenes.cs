/* The scenes as the Unity editor would hold them, built in code with blank sprites for art. Each object is
 * named after the field that holds it; the fields are filled by reflection, all before any script wakes. */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// LoadScene runs a builder each time, so a restarted Battle gets fresh objects.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Home", () => new GameObject("Home", typeof(HomeCtrl)));
        Engine.AddScene("Battle", BuildBattle);
    }

    private static void BuildBattle()
    {
        // The managers come first, so that they are awake before the menus that use them.
        foreach (Type type in new[] { typeof(EventCtrl), typeof(ThemeCtrl), typeof(AudioCtrl), typeof(AdCtrl), typeof(Purchaser),
            typeof(PoolCtrl), typeof(BattleCtrl), typeof(MenuCtrl), typeof(NumberCtrl), typeof(PlaceholderCtrl) })
        {
            // Index 1 is the script the object was made with, after the Transform at 0. Fill then
            // makes whatever its public fields need, so the menus come into being as children of
            // the managers that hold them.
            Fill(new GameObject(type.Name, type).GetComponents<Component>()[1]);
        }
        // The timer sits in a container, which watching an ad hides.
        Nest(Program.Find("menuContinue"), "timer", "filledTimerImage");
        Nest(Program.Find("menuCongrats"), "popup", "congratsTxt speedUpTxt");
        GameObject gameOver = Program.Find("menuGameOver");
        // Nest searches the whole subtree, so rewardBtnContainer, moved into container here, is
        // found there by the next line rather than made anew.
        Nest(gameOver, "container", "coinTxt scoreTxt recordTxt soundOnImg soundOffImg crownImg rewardBtnContainer btnsContainer themeImage");
        Nest(gameOver, "rewardBtnContainer", "rewardCoinTxt rewardBtn waitting");
        Program.Search(gameOver, "waitting").SetActive(false);
        Program.Search(gameOver, "animCoinTarget").transform.localPosition = new Vector3(-200f, 600f);
        Transform animCoins = Program.Search(gameOver, "animCoins").transform;
        // There are four coins at x = i * 40 - 60, that is -60, -20, 20 and 60, all at y -100.
        for (int i = 0; i < 4; i++)
        {
            Child("coin", animCoins, typeof(Image)).transform.localPosition = new Vector3(i * 40f - 60f, -100f);
        }
        animCoins.gameObject.SetActive(false);
    }

    private static void Fill(Component owner)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only null fields are filled. Fields with an initializer keep their value, and value
            // types such as int or Color are never null, so they are skipped.
            if (field.GetValue(owner) == null)
            {
                field.SetValue(owner, Make(field.FieldType, field.Name, owner.transform));
            }
        }
    }

    private static object Make(Type type, string name, Transform parent)
    {
        // These field names are matched before the type is looked at.
        switch (name)
        {
            case "themes":
                return Themes();
            case "prefabs":
                // There is one prefab, at index 0, which is where PoolCtrl looks for
                // EntityType.Digit.
                return new[] { Prefab(new GameObject("digit", typeof(SpriteRenderer))) };
            case "source":
                var source = new NumberSpriteSource();
                // Eleven sprites, named 0 to 9 and then +, in that order.
                source.sprites = "0123456789+".Select(c => new Sprite { name = c.ToString() }).ToArray();
                return source;
            case "PrefabMenuItemTheme":
                var item = new GameObject(name, typeof(MenuItemThemeCtrl), typeof(ZoomButtonCtrl));
                Fill(item.GetComponent<MenuItemThemeCtrl>());
                Nest(item, "coinContainer", "coinTxt");
                return Prefab(item);
        }
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (type.IsArray)
        {
            // An array field gets a single element, made under the field's name.
            Array array = Array.CreateInstance(type.GetElementType(), 1);
            array.SetValue(Make(type.GetElementType(), name, parent), 0);
            return array;
        }
        if (type == typeof(GameObject))
        {
            // Buttons, panels and icons: an image each.
            return Child(name, parent, typeof(Image));
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Last picks the component just added, past the Transform; scripts are filled in turn,
            // so their own fields become objects below them.
            Component component = Child(name, parent, type).GetComponents<Component>().Last();
            if (component is MonoBehaviour)
            {
                Fill(component);
            }
            return component;
        }
        return null;
    }

    private static GameObject Child(string name, Transform parent, Type type)
    {
        var go = new GameObject(name, type);
        // Passing false keeps the child's local position at zero under the new parent.
        go.transform.SetParent(parent, false);
        return go;
    }

    // Moves the named objects below owner under parentName, made if owner has none.
    private static void Nest(GameObject owner, string parentName, string childNames)
    {
        // Search also matches owner itself; a parent made here has only a Transform.
        GameObject parent = Program.Search(owner, parentName) ?? Child(parentName, owner.transform, typeof(Transform));
        foreach (string name in childNames.Split(' '))
        {
            // Every named object must exist below owner; otherwise Search gives null and SetParent
            // throws.
            Program.Search(owner, name).transform.SetParent(parent.transform, false);
        }
    }

    // A prefab is an asset, outside the scene.
    private static GameObject Prefab(GameObject go)
    {
        // Out of Engine.roots, the object is never started or updated by Engine.Frame and can't be
        // found by Program.Find.
        Engine.roots.Remove(go);
        return go;
    }

    private static Theme[] Themes()
    {
        // The themes are in ThemeId order, so each theme's index equals its id; Classic costs 0.
        return new[]
        {
            NewTheme(ThemeId.Classic, 0, new Color(0.98f, 0.96f, 0.92f), new Color(0.45f, 0.4f, 0.36f), new Color(0.95f, 0.75f, 0.2f)),
            NewTheme(ThemeId.Night, 100, new Color(0.1f, 0.12f, 0.2f), new Color(0.9f, 0.92f, 1f), new Color(0.6f, 0.5f, 1f)),
            NewTheme(ThemeId.Ocean, 200, new Color(0.85f, 0.95f, 1f), new Color(0.1f, 0.35f, 0.6f), new Color(0.2f, 0.8f, 0.8f))
        };
    }

    private static Theme NewTheme(ThemeId id, int price, Color bg, Color number, Color accent)
    {
        // The crown and continue colours share the accent, and the placeholder is the number
        // colour at 0.2 alpha.
        return new Theme
        {
            id = id,
            price = price,
            bgColor = bg,
            numberColor = number,
            crownColor = accent,
            continueColor = accent,
            placeholderColor = new Color(number.r, number.g, number.b, 0.2f),
            shopInnerImg = new Sprite { name = id.ToString() }
        };
    }
}
