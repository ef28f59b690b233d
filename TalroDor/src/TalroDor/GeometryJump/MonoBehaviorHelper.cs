using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Base of the game's behaviours: finds the scene's single camera and managers on first use
    /// and keeps them. A kept one that has been destroyed (a reloaded scene) reads as null, so it
    /// is looked up again.
    /// </summary>
    public class MonoBehaviorHelper : MonoBehaviour
    {
        private Camera _cam;
        private GameManager _gameManager;
        private PlayerManager _playerManager;
        private CanvasManager _canvasManager;
        private DataManager _dataManager;
        private SoundManager _soundManager;
        private ContinuousMove _continuousMove;
        private PlayerItemSkill _itemSkillManager;

        public Camera cam { get { if (_cam == null) _cam = Camera.main; return _cam; } }
        public GameManager gameManager { get { return Find(ref _gameManager); } }
        public PlayerManager playerManager { get { return Find(ref _playerManager); } }
        public CanvasManager canvasManager { get { return Find(ref _canvasManager); } }
        public DataManager dataManager { get { return Find(ref _dataManager); } }
        public SoundManager soundManager { get { return Find(ref _soundManager); } }
        public ContinuousMove continuousMove { get { return Find(ref _continuousMove); } }
        public PlayerItemSkill itemSkillManager { get { return Find(ref _itemSkillManager); } }

        static T Find<T>(ref T _kept) where T : Object
        {
            if (_kept == null) _kept = (T)FindObjectOfType(typeof(T));
            return _kept;
        }
    }
}
