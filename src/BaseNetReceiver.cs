/*
 * Base for components that contact the server: it holds the base address strings and the endpoint
 * fragments that subclasses append parameters to, and it requires ConnectServer.
 */
using UnityEngine;

public abstract class BaseNetReceiver : MonoBehaviour 
{
    public static string myUrlBase = "http://www.game-portal.example/";
    public static string serverUrlBase = "http://203.0.113.10/";

    protected string urlGetAnnouncement = "GetAnnouncement.php?";
    protected string urlExchangeCode = "ExchangeCode.php?";
    protected string urlShowPackage = "ShowPackage.php";

    public abstract void ConnectServer();
}
