/// <summary>
/// Static helpers that send Unity Analytics custom events for score, coin changes and aircraft
/// purchases; moneyChanged routes a signed coin change to either the gained or the spent event.
/// </summary>
public class RACustomEvents
{
    public static void gameScore(int score)
    {
        UnityEngine.Analytics.Analytics.CustomEvent("score", new System.Collections.Generic.Dictionary<string, object>
        {
            { "score", score }
        });
        UnityEngine.Debug.Log("Submit score event");
    }

    public static void moneyChanged(int amount)
    {
        // A change of zero falls to the else branch and is reported as zero spent.
        if(amount > 0)
        {
            moneyGained(amount);
        }
        else
        {
            // Negating makes the spent amount positive, so a change of -30 is logged as 30 spent.
            moneySpent(-1 * amount);
        }
    }
    public static void moneyGained(int amount)
    {
        UnityEngine.Analytics.Analytics.CustomEvent("moneyGained", new System.Collections.Generic.Dictionary<string, object>
        {
            { "amount", amount }
        });
    }

    public static void moneySpent(int amount)
    {
        UnityEngine.Analytics.Analytics.CustomEvent("moneySpent", new System.Collections.Generic.Dictionary<string, object>
        {
            { "amount", amount }
        });
    }

    public static void aircraftBought(int aircraft_id, string aircraft_name)
    {
        UnityEngine.Analytics.Analytics.CustomEvent("aircraft", new System.Collections.Generic.Dictionary<string, object>
        {
            { "aircraft_id", aircraft_id },
            { "aircraft_name", aircraft_name },
        });
    }
}
