// Stand-ins for namespaces that scripts in src/ import without using any of their members: the
// engine's scene management (UnityEngine.SceneManagement), the DOTween tweening plug-in (DG.Tweening)
// and the store plug-in's Stores namespace.
namespace UnityEngine.SceneManagement { }
namespace DG.Tweening { }
namespace Stores { }
