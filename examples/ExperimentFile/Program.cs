/*
 * Builds a small absolute experiment in memory with three dyes, one detector holding two assays,
 * two samples and tasks on the first two wells. It saves the experiment to the file named by the
 * single argument, loads it back and prints what the loaded copy holds. The last line compares the
 * loaded copy with the in-memory original, so the output shows whether saving and loading kept the
 * model intact.
 */
using System;
using System.IO;
using System.Linq;
using Qualero.LineGene.Models;

// 示例：建立一个实验，保存为模型文件，再加载回来并打印加载的内容。
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: ExperimentFile <path of the experiment file>");
    return 1;
}

var experiment = new Experiment(ExperimentType.Absolute, 4);
experiment.Properties.Name = "Example";
experiment.Dyes.Add(new Dye("FAM", 1, false));
experiment.Dyes.Add(new Dye("VIC", 2, false));
experiment.Dyes.Add(new Dye("ROX", 4, false));
experiment.Properties.PassiveReferenceDyeName = "ROX";

var detector = new Detector { Name = "HBV" };
detector.Assays.Add(new Assay { Name = "HBV-DNA", Dye = experiment.Dyes[0] });
detector.Assays.Add(new Assay { Name = "IC", Dye = experiment.Dyes[1] });
experiment.Detectors.Add(detector);

experiment.Samples.Add(new Sample("S1") { SampleName = "Patient 1" });
experiment.Samples.Add(new Sample("STD1"));
var wells = experiment.Plate.Wells;
wells[0].SampleId = "S1";
wells[0].Tasks.Add(new DetectorTask());
// Well 0 gets an unknown task for the whole detector, while well 1 gets a standard task for the
// first assay only, with the value 1e5.
wells[0].Tasks[0].AddAssayTask(detector, AssayTaskType.Unknown);
wells[1].SampleId = "STD1";
wells[1].Tasks.Add(new DetectorTask());
wells[1].Tasks[0].AddAssayTask(detector.Assays[0], AssayTaskType.Standard, 1e5);

var file = ModelFileHelper.CreateModelFile<Experiment>(args[0]);
file.Save(experiment);
var loaded = file.Load();

// The file is opened again on its own stream, and that stream is disposed right after the model
// type is detected.
using (var stream = File.OpenRead(args[0]))
{
    Console.WriteLine("model type:        " + ModelFileHelper.DetectModelType(stream).Name);
}
Console.WriteLine("experiment:        " + loaded.Properties.Name + " (" + loaded.Properties.ExperimentType + ", " + loaded.GetWellCount() + " wells)");
// Only wells for which IsUsed is true are printed, and the predicate that always returns true
// lists every assay task in each well.
foreach (var well in loaded.Plate.Wells.Where(x => x.IsUsed()))
{
    Console.WriteLine("well " + well.WellIndex + ":            " + well.SampleId + " " +
        string.Join(", ", well.FindAssayTasks(x => true).Select(x => x.Detector.Name + "/" + x.AssayName + " " + x.TaskType)));
}
Console.WriteLine("used assays:       " + string.Join(", ", loaded.GetPlateUsedAssays().Select(x => x.Name + " (" + x.Dye.Name + ")")));
Console.WriteLine("sampling channels: " + string.Join(", ", loaded.GetSamplingChannels()));
Console.WriteLine("equal to original: " + loaded.AreEqual(experiment));
return 0;
