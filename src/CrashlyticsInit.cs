using Firebase;
using UnityEngine;

public class CrashlyticsInit : MonoBehaviour
{
    private void Start()
    {
        // Use the Firebase library to make sure it is okay to conntect to it.
        var firebaseAppInitializationTask = FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
        // Result throws if the dependency check task faulted.
        var dependencyStatus = task.Result; 
        if (dependencyStatus == Firebase.DependencyStatus.Available)
        { 
            // Reading DefaultInstance only after dependencies report Available creates the default
            // app. This continuation is not bound to Unity's main thread.
            var firebaseApp = Firebase.FirebaseApp.DefaultInstance;
        }
        else { 
            UnityEngine.Debug.LogError(System.String.Format("Could not resolve all Firebase dependencies: {0}"
            , dependencyStatus)); 
        }
        });
    }
}
