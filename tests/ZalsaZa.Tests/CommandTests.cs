/*
 * Each test builds a small quantity tree in a project's install table and sends edit commands
 * through a CommandManager, which runs and records them. It then checks the tree order, the
 * catalogs' labour fee and the undo and redo counts. The fees follow from the Ration helper: a
 * ration's amount comes from its formula, and its one labour resource costs amount × 1 × price, so
 * a catalog's LaborFee is the sum over its rations. The project, the tree operation and the
 * manager are fields, and xUnit builds a fresh instance for every test, so each test starts with
 * an empty history.
 */
using System.Collections.Generic;
using System.Linq;
using Base.BaseInterface;
using Business.Command;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The edit commands as the quantity editor runs them: through the command manager, on a quantity tree, with the
    /// quantity tree operation recalculating what a change touches. The calculations share QuantityEditCommon's statics.
    /// </summary>
    [Collection("ProgramFolder")]
    public class CommandTests
    {
        private readonly ProjectEntity m_project = new ProjectEntity(null);
        /// <summary>
        /// One operation serves every command and also the direct MoveLeft and MoveRight calls; it
        /// carries out each change in the tree and recalculates the catalogs the change touches.
        /// </summary>
        private readonly QuantityTreeOperation<QuantityBaseEntity> m_operation = new QuantityTreeOperation<QuantityBaseEntity>();
        /// <summary>
        /// AddCommand runs the command and, only when the run succeeds, pushes it onto the undo
        /// history and clears the redo history.
        /// </summary>
        private readonly CommandManager m_manager = new CommandManager(null);

        /// <summary>
        /// Runs before every test, so each test sees the same project settings; the fees here are
        /// whole numbers, so two total-price digits keep them exact.
        /// </summary>
        public CommandTests()
        {
            m_project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            m_project.BaseInfo.ProjectMode = ProjectMode.RATION;
            m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit = 2;
        }

        /// <summary>
        /// Created through the factory and attached directly, so setting up a catalog never adds an
        /// entry to the undo history.
        /// </summary>
        private CatalogEntity Catalog(QuantityBaseEntity parent, string name)
        {
            CatalogEntity catalog = QuantityFactory.GetInstance(QuantityType.CATALOG, m_project) as CatalogEntity;
            catalog.Name = name;
            parent.AddChild(catalog);
            return catalog;
        }

        /// <summary>A ration, not yet in the tree, of labour 1 at <paramref name="price"/> a unit.</summary>
        private RationEntity Ration(string code, string formula, decimal price)
        {
            RationEntity ration = QuantityFactory.GetInstance(QuantityType.RATION, m_project) as RationEntity;
            ration.Code = ration.Name = code;
            ration.Formula = formula;
            ration.HasParentAmount = false;
            // With the three rates at 1, the labour fee is amount × 1 × price: A in the first test
            // gives 2 × 100 = 200.
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R1", Amount = 1, MarketPrice = price, IsCalculated = true, RationParent = ration });
            return ration;
        }

        /// <summary>
        /// The children's names in tree order, separated by spaces, so one string checks both which
        /// items are present and their order.
        /// </summary>
        private static string Names(QuantityBaseEntity parent)
        {
            return string.Join(" ", parent.Children.Select(c => c.Name));
        }

        [Fact]
        public void AddMoveAndRemoveAreDoneUndoneAndRedoneWithTheCatalogRecalculated()
        {
            CatalogEntity catalog = Catalog(m_project.InstallQuantityTable, "基础工程");
            RationEntity first = Ration("A", "2", 100), second = Ration("B", "3", 10);

            // Both adds succeed and are recorded, after which the catalog holds A (2 × 100 = 200)
            // and B (3 × 10 = 30), 230 in all.
            Assert.True(m_manager.AddCommand(new AddChildCommand<QuantityBaseEntity>(m_operation, catalog, first)));
            Assert.True(m_manager.AddCommand(new AddChildCommand<QuantityBaseEntity>(m_operation, catalog, second)));
            Assert.Equal(new object[] { "A B", 2m, 230m }, new object[] { Names(catalog), first.Amount, catalog.LaborFee });

            // B moves above A.
            m_manager.AddCommand(new MoveUpCommand<QuantityBaseEntity>(m_operation, second));
            Assert.Equal("B A", Names(catalog));
            // Removes B at index 0, its position after the move, which leaves only A's 200.
            m_manager.AddCommand(new RemoveCommand<QuantityBaseEntity>(m_operation, catalog, second, 0));
            Assert.Equal(new object[] { "A", 200m }, new object[] { Names(catalog), catalog.LaborFee });

            // Undoing the removal puts B back at index 0 and adds its 30 back into the fee.
            m_manager.Undo();
            Assert.Equal(new object[] { "B A", 230m }, new object[] { Names(catalog), catalog.LaborFee });
            // Undo(2) undoes the move and then B's add, which leaves only A's add on the undo
            // history and three commands to redo.
            m_manager.Undo(2);
            Assert.Equal(new object[] { "A", 200m, 1, 3 }, new object[] { Names(catalog), catalog.LaborFee, m_manager.UndoCount, m_manager.RedoCount });

            // Redo(3) replays B's add, the move and the removal in that order; the tree ends as
            // the removal left it, with all four commands undoable.
            m_manager.Redo(3);
            Assert.Equal(new object[] { "A", 200m, 4, 0 }, new object[] { Names(catalog), catalog.LaborFee, m_manager.UndoCount, m_manager.RedoCount });
        }

        [Fact]
        public void UndoingAFeeTableChangeGivesEachCatalogItsOwnTableBack()
        {
            CatalogEntity chapter = Catalog(m_project.InstallQuantityTable, "架线工程");
            CatalogEntity left = Catalog(chapter, "导线"), right = Catalog(chapter, "地线");
            // All three start on table AZ, so the chapter agrees with both of its children.
            chapter.FeeTableID = "AZ";
            left.FeeTableID = "AZ";
            right.FeeTableID = "AZ";

            // 导线 alone takes another table, so 架线工程 is cleared; then the whole chapter takes a third.
            m_manager.AddCommand(new CatalogChangeCollectFeeCommand<QuantityBaseEntity>(left, "PW"));
            Assert.Equal(new[] { "", "PW", "AZ" }, new[] { chapter.FeeTableID, left.FeeTableID, right.FeeTableID });
            // Setting the chapter's table writes it down to every child catalog.
            m_manager.AddCommand(new CatalogChangeCollectFeeCommand<QuantityBaseEntity>(chapter, "JZ"));
            Assert.Equal(new[] { "JZ", "JZ", "JZ" }, new[] { chapter.FeeTableID, left.FeeTableID, right.FeeTableID });

            // Undo restores each catalog's own earlier table, not one value for all: the chapter's
            // empty value, PW and AZ come back.
            m_manager.Undo();
            Assert.Equal(new[] { "", "PW", "AZ" }, new[] { chapter.FeeTableID, left.FeeTableID, right.FeeTableID });
            // The second undo returns all three to AZ, including the chapter that the first
            // command had cleared.
            m_manager.Undo();
            Assert.Equal(new[] { "AZ", "AZ", "AZ" }, new[] { chapter.FeeTableID, left.FeeTableID, right.FeeTableID });
        }

        [Fact]
        public void ASortedItemAtTheEndOfItsCombinationStaysAndLeavesNothingToUndo()
        {
            QuantityBaseEntity combination = QuantityFactory.GetInstance(QuantityType.COMBINATION, m_project);
            m_project.InstallQuantityTable.AddChild(combination);
            RationEntity first = Ration("A", "1", 100), last = Ration("B", "1", 10);
            foreach (RationEntity ration in new[] { first, last })
            {
                combination.AddChild(ration);
                // Besides being a child of the combination, each ration also records the
                // combination as its CombinationParent.
                ration.CombinationParent = combination;
            }

            // A is already first and B already last, so neither move can run: AddCommand returns
            // false and records nothing, which the UndoCount of 0 confirms.
            Assert.False(m_manager.AddCommand(new MoveUpCommand<QuantityBaseEntity>(m_operation, first, true)));
            Assert.False(m_manager.AddCommand(new MoveDownCommand<QuantityBaseEntity>(m_operation, last, true)));
            Assert.Equal(new object[] { "A B", 0 }, new object[] { Names(combination), m_manager.UndoCount });
        }

        [Fact]
        public void MovingALevelLeftOrRightRecalculatesBothCatalogs()
        {
            CatalogEntity chapter = Catalog(m_project.InstallQuantityTable, "架线工程");
            CatalogEntity left = Catalog(chapter, "导线"), right = Catalog(chapter, "地线");
            RationEntity ration = Ration("A", "2", 100);
            // Adding through the manager recalculates 地线: 2 × 100 = 200.
            m_manager.AddCommand(new AddChildCommand<QuantityBaseEntity>(m_operation, right, ration));
            Assert.Equal(200m, right.LaborFee);

            // The last child of 导线 moved right lands back in 导线 after its move left is undone.
            m_manager.AddCommand(new RemoveCommand<QuantityBaseEntity>(m_operation, right, ration, 0));
            // Moving the ration between catalogs takes a remove and then an add, both recorded;
            // afterwards 导线 has 200 and 地线 has 0.
            m_manager.AddCommand(new AddChildCommand<QuantityBaseEntity>(m_operation, left, ration));
            Assert.Equal(new[] { 200m, 0m }, new[] { left.LaborFee, right.LaborFee });

            // Called on the operation directly, so nothing is recorded. MoveLeft lifts the ration
            // out of 导线 into the chapter, just after 导线, and recalculates 导线 to 0.
            Assert.True(m_operation.MoveLeft(ration));
            Assert.Equal(new object[] { chapter, 0m, "导线 A 地线" }, new object[] { ration.Parent, left.LaborFee, Names(chapter) });
            // MoveRight puts the ration into the sibling above it, 导线, as its last child, and 导线's
            // fee returns to 200.
            Assert.True(m_operation.MoveRight(ration));
            Assert.Equal(new object[] { left, 200m }, new object[] { ration.Parent, left.LaborFee });
            // The ration is 导线's only child, so nothing is above it to move past.
            Assert.False(m_operation.MoveUp(ration));
        }

        [Fact]
        public void TheManagerKeepsOnlyCommandsThatRanAndBatchesUndoBackwards()
        {
            CatalogEntity catalog = Catalog(m_project.InstallQuantityTable, "基础工程");
            RationEntity ration = Ration("A", "2", 100);
            // Attached directly, so the history starts out empty.
            catalog.AddChild(ration);

            // A command that fails is not recorded; a new command ends the redo branch.
            Assert.False(m_manager.AddCommand(new ChangeValueCommand(new CommonChangeValueOperation(), ration, "NoSuchMember", "", "x")));
            // Runs and records the rename to 挖坑; the undo below restores A and leaves one command
            // to redo.
            m_manager.AddCommand(new ChangeValueCommand(new CommonChangeValueOperation(), ration, "Name", "A", "挖坑"));
            m_manager.Undo();
            Assert.Equal(new[] { "A", "1" }, new[] { ration.Name, m_manager.RedoCount.ToString() });
            // A new command after an undo clears the redo history, so the undone rename can no
            // longer be redone.
            m_manager.AddCommand(new ChangeValueCommand(new CommonChangeValueOperation(), ration, "Unit", "", "m3"));
            Assert.Equal(0, m_manager.RedoCount);

            // A batch undoes its commands last first, so the first change's old value wins.
            List<ICommand> batch = new List<ICommand>
            {
                new ChangeValueCommand(new CommonChangeValueOperation(), ration, "Name", "A", "B"),
                new ChangeValueCommand(new CommonChangeValueOperation(), ration, "Name", "B", "C"),
            };
            // The batch is one entry on the history; running it applies A→B and then B→C.
            m_manager.AddCommand(new BatchOperationCommand(batch));
            Assert.Equal("C", ration.Name);
            // One undo reverses the whole batch, C→B and then B→A.
            m_manager.Undo();
            Assert.Equal("A", ration.Name);

            // The undo history holds the last 21 commands.
            for (int i = 0; i < 30; i++)
            {
                // Each command's old value is the new value of the command before it, starting
                // from the A that the undone batch left; the 30 commands end with the name A29.
                m_manager.AddCommand(new ChangeValueCommand(new CommonChangeValueOperation(), ration, "Name", i == 0 ? "A" : "A" + (i - 1), "A" + i));
            }
            // Only the newest 21 commands are kept, so the earlier renames and the Unit change
            // have dropped off the history.
            Assert.Equal(21, m_manager.UndoCount);
            // Undo(30) stops after the 21 commands that exist: undoing i = 29 down to 9 ends on
            // command 9's old value, A8.
            m_manager.Undo(30);
            Assert.Equal("A8", ration.Name);
        }
    }
}
