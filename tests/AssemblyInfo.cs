using Xunit;

// 各部分以静态单例相连（连接工厂、核心处理器），测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]
