namespace Android.Runtime { public static class ResourceIdManager { public static void UpdateIdValues() { } } }
