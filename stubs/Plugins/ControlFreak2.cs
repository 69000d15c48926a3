// Stand-in for the ControlFreak2 touch-input plug-in: EnemyManager only names the namespace.
namespace ControlFreak2 { }
