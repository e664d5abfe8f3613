// Stand-in for libraries the game only imports and never calls: DOTween (DG.Tweening), EasyTouch
// (HedgehogTeam.EasyTouch), M4u and the old ExcelDataReader root namespace (Excel). A namespace exists only
// when something is declared in it, so each holds one internal placeholder.
namespace DG.Tweening {
	internal static class Placeholder {
	}
}

namespace HedgehogTeam.EasyTouch {
	internal static class Placeholder {
	}
}

namespace M4u {
	internal static class Placeholder {
	}
}

namespace Excel {
	internal static class Placeholder {
	}
}
