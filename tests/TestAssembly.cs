// Windows Forms tests share one display and KaReWe's static state: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
