/*
 * Administers the player set: add with password, balance and role id, then find, delete and list.
 */
using System.Collections;

interface IPlayerAdmin {
    int Count {get;}
    string AddPlayer(string name, string pwd, decimal bal, int roleId);
    Player FindPlayer(string name);
    string DeletePlayer(string name);
    IList GetPlayers();
}
