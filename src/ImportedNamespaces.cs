// Namespaces that some files import but take nothing from. A namespace only exists when
// something is declared in it, so each holds one placeholder.

namespace MitaVik {
	internal static class Placeholder {
	}
}

namespace AnimationExtensions {
	internal static class Placeholder {
	}
}

namespace FitnessInDevil_Define {
	internal static class Placeholder {
	}
}
