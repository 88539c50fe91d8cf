using UnityEngine;
using System.Collections;

namespace Obreria
{
    /// <summary>
    /// The fortune wheel. StartSpin turns it clockwise a few full turns, slowing evenly to a stop
    /// on a part drawn at random; the part under the pointer at the top becomes SelectedReward and
    /// the net result (spin cost times the prize, less the cost) goes to the server through
    /// APIFunc, which then returns to the MasterMenu.
    /// The parts are laid clockwise from the top in sibling order, one per prize.
    /// </summary>
    public class FortuneWheel : MonoBehaviour
    {
        public static FortuneWheel Instance;

        /// <summary>
        /// Index of the part under the pointer (also set by WheelPart as it passes the pointer).
        /// </summary>
        public int SelectedReward;

        [SerializeField] private AudioSource tickSource;
        [SerializeField] private AudioClip tickSound;

        private bool isSpinning;
        private float spinTime = 5f;
        private int fullTurns = 5;
        private Color pinLitColor = new Color(1f, 0.85f, 0.2f, 1f);
        private Color pinColor = new Color(1f, 1f, 1f, 1f);

        private float startTurn;
        private float spinAngle;
        private float elapsed;

        void Awake()
        {
            Instance = this;
        }

        public void StartSpin()
        {
            if (isSpinning)
            {
                return;
            }
            FortuneWheelConfig config = FortuneWheelConfig.Instance;
            float sector = 360f / config.prizes.Length;
            int target = Random.Range(0, config.prizes.Length);
            // Degrees turned clockwise so far (the z angle grows anticlockwise).
            startTurn = (360f - transform.localEulerAngles.z % 360f) % 360f;
            // Part i is under the pointer when the z angle is i sectors, i.e. after turning 360 - i * sector
            // degrees clockwise.
            float endTurn = (360f - target * sector) % 360f;
            spinAngle = fullTurns * 360f + ((endTurn - startTurn) % 360f + 360f) % 360f;
            elapsed = 0;
            isSpinning = true;
            Debug.Log("Fortune wheel spins");
        }

        void Update()
        {
            if (!isSpinning)
            {
                return;
            }
            elapsed += Time.deltaTime;
            float t = elapsed >= spinTime ? 1f : elapsed / spinTime;
            // The speed falls evenly to zero: turned = total * (1 - (1 - t)^2).
            float turned = startTurn + spinAngle * (1f - (1f - t) * (1f - t));
            transform.localEulerAngles = new Vector3(0, 0, (360f - turned % 360f) % 360f);
            if (t >= 1f)
            {
                isSpinning = false;
                SelectedReward = PartAt(turned);
                Report();
            }
        }

        int PartAt(float turned)
        {
            int parts = FortuneWheelConfig.Instance.prizes.Length;
            int steps = (int)System.Math.Round(turned / (360f / parts));
            return ((parts - steps % parts) % parts + parts) % parts;
        }

        void Report()
        {
            FortuneWheelConfig config = FortuneWheelConfig.Instance;
            int prize = config.prizes[SelectedReward];
            int win = config.spinCost * prize;
            Debug.Log("Fortune wheel stopped on part " + SelectedReward + ": X" + prize + ", won " + win);
            StartCoroutine(APIFunc.instant.UpdateBalance(win - config.spinCost));
        }

        /// <summary>
        /// A pin of the wheel struck the pointer: it ticks and lights up for a moment.
        /// </summary>
        public void HitStart(SpriteRenderer pin)
        {
            if (SoundManager.Sounds)
            {
                tickSource.clip = tickSound;
                tickSource.Play();
            }
            StartCoroutine(LightPin(pin));
        }

        IEnumerator LightPin(SpriteRenderer pin)
        {
            pin.color = pinLitColor;
            yield return new WaitForSeconds(0.1f);
            pin.color = pinColor;
        }
    }
}
