// The chart view.
