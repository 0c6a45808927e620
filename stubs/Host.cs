// A stand-in for the Unity engine, not the engine: the frame loop that the example and the tests
// share, in place of the engine's player loop.
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// One frame: Start once on each running script before its first update, then FixedUpdate
        /// and Update on each, then the agents move and the audio advances.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Message("Start", null);
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in Running().Where(b => b.started && IsRunning(b)))
                {
                    behaviour.Message(message, null);
                }
            }
            foreach (NavMeshAgent agent in Running<NavMeshAgent>())
            {
                agent.Move(deltaTime);
            }
            foreach (AudioSource source in Running<AudioSource>())
            {
                source.Advance(deltaTime);
            }
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Takes every object out of the scene, as loading another scene does.</summary>
        public static void Unload()
        {
            foreach (GameObject gameObject in GameObject.scene.ToList())
            {
                Object.Destroy(gameObject);
            }
        }

        static bool IsRunning(Behaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        static T[] Running<T>() where T : Behaviour => GameObject.scene.SelectMany(g => g.components.OfType<T>()).Where(IsRunning).ToArray();

        static MonoBehaviour[] Running() => Running<MonoBehaviour>();
    }
}
