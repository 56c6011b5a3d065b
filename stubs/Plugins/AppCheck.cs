// Stand-in for the HYKB store's install check (AppCheck.CheckApkInstall, Status), which is a
// licence check: it tells whether the game was installed from the store. The stand-in ALWAYS
// refuses with Status.OtherError; no argument, setting or hook makes it pass, so the licence check
// stays in force.
using UnityEngine;

namespace AppCheck
{
    public enum Status { Defualt, Success, OtherError }

    public static class CheckApkInstall
    {
        public static Status checkIsInstall(string gameId)
        {
            Debug.Log("[AppCheck] checkIsInstall " + gameId + ": " + Status.OtherError);
            return Status.OtherError;
        }
    }
}
