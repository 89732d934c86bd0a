using UnityEngine;

namespace Stores.CommonData
{
    // The fishing hook: a tap drops it, it hooks the first fish it touches and pulls it back up
    // to the score area. HookStatus is true while a fish hangs on the hook; Fish clears it when
    // the fish scores or escapes.
    public class Hook : MonoBehaviour
    {
        public static bool HookStatus;

        [Header("[下降速度]")]
        public float DropSpeed = 4f;
        [Header("[收線速度]")]
        public float PullSpeed = 2f;
        [Header("[最低位置 (y)]")]
        public float BottomY = -4f;

        private Vector3 startPosition;
        private bool dropping;
        private Fish caughtFish;

        void Awake()
        {
            HookStatus = false;
            startPosition = transform.position;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0) && !HookStatus)
            {
                dropping = true;
            }

            Vector3 target = dropping ? new Vector3(startPosition.x, BottomY, startPosition.z) : startPosition;
            float speed = dropping ? DropSpeed : PullSpeed;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

            if (dropping && transform.position.y <= BottomY)
            {
                dropping = false;
            }

            if (!HookStatus)
            {
                caughtFish = null;
            }
            else if (caughtFish != null)
            {
                caughtFish.transform.position = transform.position;
            }
        }

        private void OnTriggerEnter2D(Collider2D collider)
        {
            if (!dropping || HookStatus)
            {
                return;
            }

            Fish fish = collider.GetComponent<Fish>();
            if (fish == null || fish.CatchStatus)
            {
                return;
            }

            fish.CatchStatus = true;
            caughtFish = fish;
            HookStatus = true;
            dropping = false;
        }
    }
}
