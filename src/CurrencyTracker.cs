/*
 * Keeps a coin total persisted in PlayerPrefs under currency and mirrors it on a TextMesh. Every
 * add and spend method rereads the stored value first, so the field only caches the last value
 * read. Stored changes made elsewhere are therefore not overwritten by a stale count. A spend that
 * exceeds the balance changes nothing, not even the display.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CurrencyTracker : MonoBehaviour
{
    public int currency;

    public TextMesh currencyGUI;

    public int currLocal;

    public int currCloud;

    /// <summary>
    /// The display stays unset for two seconds; PlayerPrefs.GetInt returns 0 when no currency key
    /// exists yet.
    /// </summary>
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        currency = PlayerPrefs.GetInt("currency");
        currencyGUI.text = "" + currency;
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void add1()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency++;
        currencyGUI.text = "" + currency;
        // Each change is written straight back, so the stored total stays the single source that
        // the other methods read.
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void add2()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency += 2;
        currencyGUI.text = "" + currency;
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void add5()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency += 5;
        currencyGUI.text = "" + currency;
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void add10()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency += 10;
        currencyGUI.text = "" + currency;
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void add20()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency += 20;
        currencyGUI.text = "" + currency;
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void add100()
    {
        currency = PlayerPrefs.GetInt("currency");
        currency += 100;
        currencyGUI.text = "" + currency;
        PlayerPrefs.SetInt("currency", currency);
    }

    public virtual void spend1()
    {
        currency = PlayerPrefs.GetInt("currency");
        // This guard keeps the total from going negative: with a balance of 0 the spend is
        // ignored.
        if (currency >= 1)
        {
            currency--;
            currencyGUI.text = "" + currency;
            PlayerPrefs.SetInt("currency", currency);
        }
    }

    public virtual void spend3()
    {
        currency = PlayerPrefs.GetInt("currency");
        // Example: with 2 coins, spend3 returns without any change; with 3 coins it leaves 0.
        if (currency >= 3)
        {
            currency -= 3;
            currencyGUI.text = "" + currency;
            PlayerPrefs.SetInt("currency", currency);
        }
    }

    /// <summary>
    /// Same pattern with 5: a stored 7 becomes 2, while a stored 4 stays 4.
    /// </summary>
    public virtual void spend5()
    {
        currency = PlayerPrefs.GetInt("currency");
        if (currency >= 5)
        {
            currency -= 5;
            currencyGUI.text = "" + currency;
            PlayerPrefs.SetInt("currency", currency);
        }
    }

    public virtual void spend10()
    {
        currency = PlayerPrefs.GetInt("currency");
        if (currency >= 10)
        {
            currency -= 10;
            currencyGUI.text = "" + currency;
            PlayerPrefs.SetInt("currency", currency);
        }
    }

    public virtual void spend20()
    {
        currency = PlayerPrefs.GetInt("currency");
        if (currency >= 20)
        {
            currency -= 20;
            currencyGUI.text = "" + currency;
            PlayerPrefs.SetInt("currency", currency);
        }
    }

    public virtual void Main()
    {
    }
}
